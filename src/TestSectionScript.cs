/*
 * On wake, additively loads the orbitSectionTester scene into the current one.
 */
using UnityEngine;

[System.Serializable]
public class TestSectionScript : MonoBehaviour
{
	public TestSectionScript () {}
	
	public virtual void Awake ()
	{
        Application.LoadLevelAdditive("orbitSectionTester");
	}
	
	public virtual void Main ()
	{
		return;
	}
}
