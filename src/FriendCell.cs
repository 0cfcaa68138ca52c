/*
 * Sets up one friend-list cell from a numeric type code. DefineFriendCell shifts the old ID into
 * lastID, then copies button material, text, scale and text material from the template text meshes
 * for that type, and writes name and score. The invite type changes no visuals and instead reports
 * through its return value whether the cell was still flagged invited. Unknown codes show a
 * disabled "no friend found!" cell.
 */
using UnityEngine;

[System.Serializable]
public class FriendCell : MonoBehaviour {
	
	public TextMesh naming;
	public TextMesh score;
	public MeshRenderer photo;
	public string myID;
	public string lastID;
	public int n;
	
	public SkinnedMeshRenderer buttonMesh;
	public TextMesh buttonText;
	
	public Material bragOffMaterial;
	public TextMesh bragOffText;
	public Material bragMaterial;
	public TextMesh bragText;
	public Material shareMaterial;
	public TextMesh shareText;
	public Material remindMaterial;
	public TextMesh remindText;
	
	public Material remindCell;
	public Material ownCell;
	public MeshRenderer cell;
	
	/// <summary>
	/// Type codes matched against typeOf in DefineFriendCell.
	/// </summary>
	private int bragOff = 1;
	private int share = 2;
	private int brag = 3;
	private int remind = 4;
	private int invite = 90;

	public bool inviteALL;
	
	public int myType;
	public bool invited;
	
	public void Start () {
        // Starts true, so the first invite-type call returns true.
        invited = true;
	}

	public void Invited () {		
	}
	
	public bool DefineFriendCell(string s, string sc, string id, int typeOf) {
		lastID = myID;
		myID = id;
		// With inviteALL both IDs are blanked, so an invite call that restores lastID restores an
		// empty ID.
		if(inviteALL){
			lastID = string.Empty;
			myID = string.Empty;
		}
		myType = typeOf;
		bool isInvite = false;
		// The bragOff type also disables the cell's collider.
		if(typeOf == bragOff){
			buttonMesh.material = bragOffMaterial;
			buttonText.text = bragOffText.text;
			buttonText.transform.localScale = bragOffText.transform.localScale;
			buttonText.renderer.material = bragOffText.renderer.material;
			gameObject.collider.enabled = false;
			naming.text = s;
			score.text = sc;
		} else if(typeOf == share){
			buttonMesh.material = shareMaterial;
			buttonText.text = shareText.text;
			buttonText.transform.localScale = shareText.transform.localScale;
			buttonText.renderer.material = shareText.renderer.material;
			// Share cells also get the ownCell background and recolor the name text.
			cell.material = ownCell;
			gameObject.name = "Share";
			naming.text = s;
			score.text = sc;
			naming.renderer.material = shareText.renderer.material;
		} else if(typeOf == brag){
			buttonMesh.material = bragMaterial;
			buttonText.text = bragText.text;
			buttonText.transform.localScale = bragText.transform.localScale;
			buttonText.renderer.material = bragText.renderer.material;
			gameObject.name = "Brag";
			naming.text = s;
			score.text = sc;
		} else if(typeOf == remind){
			buttonMesh.material = remindMaterial;
			buttonText.text = remindText.text;
			buttonText.transform.localScale = remindText.transform.localScale;
			buttonText.renderer.material = remindText.renderer.material;
			gameObject.name = "Remind";
			naming.text = s;
			score.text = sc;
		} else if(typeOf == invite){
			isInvite = invited;
			// The first invite call returns true and clears invited. Later calls return false and
			// put back the previous ID, undoing the shift made above.
			if(!invited)myID = lastID; else invited = false;
		} else {
			// The fallback uses the bragOff look with the remind text and leaves the score
			// untouched.
			buttonMesh.material = bragOffMaterial;
			buttonText.renderer.material = bragOffText.renderer.material;
			buttonText.text = remindText.text;
			buttonText.transform.localScale = remindText.transform.localScale;
			cell.material = remindCell;
			gameObject.collider.enabled = false;
			naming.text = "no friend found!";
		}
		return isInvite;
	}
}
