/// <summary>
/// Fills the mode-selection menu's labels from configuration at start, reading the Desc child and
/// the Desc under the 1player and 2players children by path.
/// </summary>
[System.Serializable]
public class LipsLogoMenu : UnityEngine.MonoBehaviour
{
	public LipsLogoMenu()
	{
	}
	public virtual void Start()
	{
		// A missing child path makes Find return null, so this lookup would throw.
		UnityEngine.TextMesh modeDesc = (UnityEngine.TextMesh)transform.Find("Desc").GetComponent(typeof(UnityEngine.TextMesh));
		modeDesc.text = ReadConfig.Instance.Content("ChooseMode");
		UnityEngine.TextMesh singleDesc = (UnityEngine.TextMesh)transform.Find("1player/Desc").GetComponent(typeof(UnityEngine.TextMesh));
		singleDesc.text = ReadConfig.Instance.Content("SingleMode");
		UnityEngine.TextMesh doubleDesc = (UnityEngine.TextMesh)transform.Find("2players/Desc").GetComponent(typeof(UnityEngine.TextMesh));
		doubleDesc.text = ReadConfig.Instance.Content("DoubleMode");
	}
	public virtual void Update()
	{
	}
}
