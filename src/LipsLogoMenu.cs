[System.Serializable]
public class LipsLogoMenu : UnityEngine.MonoBehaviour
{
	public LipsLogoMenu()
	{
	}
	public virtual void Start()
	{
		UnityEngine.TextMesh textMesh = (UnityEngine.TextMesh)((UnityEngine.Component)((UnityEngine.Component)this).transform.Find("Desc")).GetComponent(typeof(UnityEngine.TextMesh));
		textMesh.text = ReadConfig.Instance.Content("ChooseMode");
		UnityEngine.TextMesh textMesh2 = (UnityEngine.TextMesh)((UnityEngine.Component)((UnityEngine.Component)this).transform.Find("1player/Desc")).GetComponent(typeof(UnityEngine.TextMesh));
		textMesh2.text = ReadConfig.Instance.Content("SingleMode");
		UnityEngine.TextMesh textMesh3 = (UnityEngine.TextMesh)((UnityEngine.Component)((UnityEngine.Component)this).transform.Find("2players/Desc")).GetComponent(typeof(UnityEngine.TextMesh));
		textMesh3.text = ReadConfig.Instance.Content("DoubleMode");
	}
	public virtual void Update()
	{
	}
}
