// Scene 7 ("Friends"): the friends leaderboard (Friends, FriendCell) over the FacebookManager stand-in.
// One orthographic camera serves as Camera.main and guiCamera. The cells scroll under "currentItems":
// six score cells (renamed Share, Brag or Remind by FriendCell) and three "Invite" cells, the last
// inviting everyone. At rest the top and bottom cells sit on highestPoint and lowestPoint.
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static void FriendsScene()
	{
		Camera cam = Cam("Main Camera", tag: "MainCamera");
		Friends f = Obj("Friends").Add<Friends>();
		f.guiCamera = cam;
		f.bgPattern = Mat("bgPattern");
		f.noPhotoTexture = new Texture2D(1, 1) { name = "noPhoto" };
		f.buttonTap = Sound("buttonTap");
		f.status = Text("Status", null, "", 0, 4.6f);
		Button("Back", null, -6.5f, 4.3f);
		f.messageWelcome = Text("MessageWelcome", null, "Welcome", 4, 4.3f).gameObject;
		f.messageLoading = Text("MessageLoading", null, "Loading", 4, 4.3f).gameObject.Off();
		f.messageFailed = Text("MessageFailed", null, "Login failed", 4, 4.3f).gameObject.Off();

		// The button styles FriendCell copies (text, scale, material).
		GameObject styles = Obj("Styles", null, 0, 20);
		TextMesh bragOffText = Text("BragOffStyle", styles.transform, "Brag"), bragText = Text("BragStyle", styles.transform, "Brag");
		TextMesh shareText = Text("ShareStyle", styles.transform, "Share"), remindText = Text("RemindStyle", styles.transform, "Remind");
		styles.Off();

		f.currentItems = Obj("currentItems").transform;
		f.allFriends = new FriendCell[6];
		f.allInvites = new FriendCell[3];
		for (int i = 0; i < 9; i++)
		{
			bool invite = i >= 6;
			GameObject g = Button(invite ? "Invite" : "Friend", f.currentItems, 0, 3.5f - i, 12, 0.9f);
			FriendCell c = g.Add<FriendCell>();
			c.cell = g.GetComponent<MeshRenderer>();
			c.photo = Art("Photo", g.transform, -5.5f);
			if (invite)
			{
				c.inviteALL = i == 8;
				Text("Label", g.transform, c.inviteALL ? "Invite all" : "Invite", 4.5f);
				f.allInvites[i - 6] = c;
				continue;
			}
			c.naming = Text("Name", g.transform, "", -4);
			c.score = Text("Score", g.transform, "", 1.5f);
			c.buttonMesh = Obj("ButtonMesh", g.transform, 4.5f, 0, 0, GuiLayer).Add<SkinnedMeshRenderer>();
			c.buttonText = Text("ButtonText", c.buttonMesh.transform);
			c.bragOffMaterial = Mat("bragOff"); c.bragMaterial = Mat("brag"); c.shareMaterial = Mat("share"); c.remindMaterial = Mat("remind");
			c.remindCell = Mat("remindCell"); c.ownCell = Mat("ownCell");
			c.bragOffText = bragOffText; c.bragText = bragText; c.shareText = shareText; c.remindText = remindText;
			f.allFriends[i] = c;
		}
		f.firstItem = f.allFriends[0].transform;
		f.lastItem = f.allInvites[2].transform;
		f.highestPoint = Obj("highestPoint", null, 0, f.firstItem.position.y).transform;
		f.lowestPoint = Obj("lowestPoint", null, 0, f.lastItem.position.y).transform;
	}
}
