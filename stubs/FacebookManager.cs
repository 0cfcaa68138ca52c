// Stand-in for the Facebook sign-in and social service.
// It answers from a small local JSON file: the path in FACEBOOK_FILE, else "facebook.json" in the
// PlayerPrefs folder (Application.persistentDataPath, which the host sets). The file holds:
//   {"player": {"id": "100", "name": "Me", "score": 0},
//    "friends": [{"id": "101", "name": "Ann", "score": 1500}],
//    "toInvite": [{"id": "201", "name": "Bob"}]}
// Ids are digits, as the service's are (Friends compares them as numbers). Login succeeds when the
// file names a player (an id); the player's own id follows as the info answer. PostScore keeps the
// higher of the posted and the stored score; invites are written to "invited", shares, reminders and
// brags to "posts". Invites, reminders and brags (requests) answer inviteSuccessfulEvent, a share
// (a post of the score) postSuccessfulEvent. Each answer comes one frame after its call, as the
// service answers later. Photos are not fetched: the cells keep the no-photo texture.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

[System.Serializable]
public class FacebookManager : MonoBehaviour {

	public static bool isLoggedIn;
	static FacebookManager instance;
	List<System.Action<FacebookManager>> answers = new List<System.Action<FacebookManager>>();

	public event LoginSuccess loginSuccessfulEvent;
	public event LoginFailed loginFailedEvent;
	public event InfoSuccess infoSuccessfulEvent;
	public event InfoFailed infoFailedEvent;
	public event FriendsSuccess friendsFetchSuccessfulEvent;
	public event FriendsFailed friendsFetchFailedEvent;
	public event ScoresSuccess scoresFetchSuccessfulEvent;
	public event ScoresFailed scoresFetchFailedEvent;
	public event InviteSuccess inviteSuccessfulEvent;
	public event InviteFailed inviteFailedEvent;
	public event PostScoreSuccess postSuccessfulEvent;
	public event PostScoreFailed postFailedEvent;
	public event GetFriendsToInviteSuccess getFriendsToInviteSuccessfulEvent;

	// One per scene: a new scene's callers get fresh events.
	public static FacebookManager GetInstance () {
		if(instance == null)
			instance = new GameObject("FacebookManager").AddComponent<FacebookManager>();
		return instance;
	}

	public virtual void Update () {
		List<System.Action<FacebookManager>> now = new List<System.Action<FacebookManager>>(answers);
		answers.Clear();
		foreach(System.Action<FacebookManager> a in now) a(this);
	}

	static void Answer (System.Action<FacebookManager> a) {
		GetInstance().answers.Add(a);
	}

	// The file

	static string FilePath () {
		return System.Environment.GetEnvironmentVariable("FACEBOOK_FILE")
			?? Path.Combine(Application.persistentDataPath, "facebook.json");
	}

	static JsonObject Load () {
		try { return JsonNode.Parse(File.ReadAllText(FilePath())) as JsonObject ?? new JsonObject(); }
		catch(System.Exception) { return new JsonObject(); }
	}

	static void Save (JsonObject o) {
		File.WriteAllText(FilePath(), o.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
	}

	static string Str (JsonNode n) {
		return n is JsonValue ? n.ToString() : "";
	}

	static long Num (JsonNode n) {
		long v;
		return long.TryParse(Str(n), out v) ? v : 0;
	}

	static JsonArray List (JsonObject o, string key) {
		JsonArray a = o[key] as JsonArray;
		if(a == null) o[key] = a = new JsonArray();
		return a;
	}

	static JsonObject User (JsonNode n) {
		return new JsonObject { ["id"] = Str(n["id"]), ["name"] = Str(n["name"]) };
	}

	// Sign-in

	public static void Login () {
		JsonObject player = Load()["player"] as JsonObject;
		string id = player == null ? "" : Str(player["id"]);
		if(id == ""){
			Answer(fb => { isLoggedIn = false; fb.loginFailedEvent?.Invoke("No player in " + FilePath()); });
			return;
		}
		string name = Str(player["name"]);
		Answer(fb => {
			isLoggedIn = true;
			fb.loginSuccessfulEvent?.Invoke("Logged in as " + name);
			Answer(f => f.infoSuccessfulEvent?.Invoke(id));
		});
	}

	// Reading

	public static void GetFriends () {
		if(!isLoggedIn){ Answer(fb => fb.friendsFetchFailedEvent?.Invoke("not logged in")); return; }
		JsonArray list = new JsonArray();
		foreach(JsonNode f in List(Load(), "friends")) list.Add(User(f));
		string message = list.ToJsonString();
		Answer(fb => fb.friendsFetchSuccessfulEvent?.Invoke(message));
	}

	// [{user:{id,name}, score, place}], best first, the player among the friends.
	public static void GetTopScoresFor (int n) {
		if(!isLoggedIn){ Answer(fb => fb.scoresFetchFailedEvent?.Invoke("not logged in")); return; }
		JsonObject o = Load();
		List<JsonNode> all = new List<JsonNode>();
		if(o["player"] is JsonObject) all.Add(o["player"]);
		all.AddRange(List(o, "friends").Where(f => f is JsonObject));
		JsonArray list = new JsonArray();
		foreach(JsonNode u in all.OrderByDescending(u => Num(u["score"])).Take(n))
			list.Add(new JsonObject { ["user"] = User(u), ["score"] = Num(u["score"]), ["place"] = list.Count + 1 });
		string message = list.ToJsonString();
		Answer(fb => fb.scoresFetchSuccessfulEvent?.Invoke(message));
	}

	// [{user:{id,name}}]; the service has no failure answer for this.
	public static void GetFriendsToInvite (int n) {
		if(!isLoggedIn) return;
		JsonArray list = new JsonArray();
		foreach(JsonNode u in List(Load(), "toInvite").Where(u => u is JsonObject).Take(n))
			list.Add(new JsonObject { ["user"] = User(u) });
		string message = list.ToJsonString();
		Answer(fb => fb.getFriendsToInviteSuccessfulEvent?.Invoke(message));
	}

	public virtual IEnumerator GetFriendPhoto (string id, MeshRenderer target) {
		yield break;
	}

	// Writing

	public static void PostScore (int score) {
		JsonObject o = Load();
		JsonObject player = o["player"] as JsonObject;
		if(!isLoggedIn || player == null){ Answer(fb => fb.postFailedEvent?.Invoke()); return; }
		player["score"] = System.Math.Max(Num(player["score"]), score);
		Save(o);
		Answer(fb => fb.postSuccessfulEvent?.Invoke());
	}

	// id "" is the invite dialog for everyone to invite; the answer is the number invited.
	public static void InviteFriendWithId (string id) {
		if(!isLoggedIn){ Answer(fb => fb.inviteFailedEvent?.Invoke("not logged in")); return; }
		JsonObject o = Load();
		List<string> ids = id != "" ? new List<string> { id }
			: List(o, "toInvite").Where(u => u is JsonObject).Select(u => Str(u["id"])).ToList();
		foreach(string i in ids) List(o, "invited").Add(i);
		Save(o);
		Answer(fb => fb.inviteSuccessfulEvent?.Invoke(ids.Count.ToString()));
	}

	public static void ShareMyScore (int score) {
		if(!isLoggedIn){ Answer(fb => fb.postFailedEvent?.Invoke()); return; }
		Post(new JsonObject { ["type"] = "share", ["score"] = score });
		Answer(fb => fb.postSuccessfulEvent?.Invoke());
	}

	public static void RemindFriendWithId (string id) {
		Request(new JsonObject { ["type"] = "remind", ["to"] = id });
	}

	public static void BragMyScoreToFriendId (int score, string id) {
		Request(new JsonObject { ["type"] = "brag", ["to"] = id, ["score"] = score });
	}

	static void Request (JsonObject post) {
		if(!isLoggedIn){ Answer(fb => fb.inviteFailedEvent?.Invoke("not logged in")); return; }
		Post(post);
		Answer(fb => fb.inviteSuccessfulEvent?.Invoke("1"));
	}

	static void Post (JsonObject post) {
		JsonObject o = Load();
		List(o, "posts").Add(post);
		Save(o);
	}
}
