// Scene 0: the boot scene: the "SDK" object, Definitions, Intro and the intro Loading with its clip,
// and GobalData, which keeps itself from here on, so a trade answered at boot finds it in any scene.
using UnityEngine;
using static Kit;

public static partial class Scenes
{
	static void Boot()
	{
		Cam("Main Camera", tag: "MainCamera");
		Obj("SDK").Add<AndroidSDK>();
		Obj("Definitions").Add<Definitions>();
		Obj("GobalData").Add<GobalData>();
		Intro intro = Obj("Intro").Add<Intro>();
		intro.opaque = new Material[0];
		intro.opaqueGO = Obj("opaque");
		GameObject loading = Obj("Loading");
		Loading l = loading.Add<Loading>();
		l.intro = true;
		Clips(loading, Clip("intro", 2).Event(2, "LoadIt"));
	}
}
