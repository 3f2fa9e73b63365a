// The host's scene builders: what Unity's scene files would hold, built from Resources.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Logo", BuildLogo);
		EngineHost.RegisterScene("Main", BuildMain);
		EngineHost.RegisterScene("Ingame", BuildIngame);
	}

	// An instance of a resource, named as the resource (without Unity's "(Clone)").
	public static GameObject Place(string path)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
		go.name = path.Substring(path.LastIndexOf('/') + 1);
		return go;
	}

	static void BuildLogo()
	{
		if (VersionController.Instance == null)
			new GameObject("VersionController").AddComponent<VersionController>().buildVersion = 1f;
		// The ad manager makes its own object on first use; it and the debug helpers stay across scenes.
		AdManager ads = AdManager.Instance;
		if (GameObject.Find("DebugManager") == null) Place("Scene/DebugManager");
		new GameObject("Logo").AddComponent<Scene.Logo>();
	}

	static void BuildMain()
	{
		Place("UI/SceneUI_View_Main");
		Place("UI/SceneUI_View_GameMenu");
		Place("UI/SceneUI_View_CharStore");
		Place("UI/SceneUI_View_ItemStore");
		new GameObject("Main").AddComponent<Scene.Main>();
	}

	static void BuildIngame()
	{
		// The enemy first: on a continue it reads the runner's road before the map moves it.
		Place("Scene/Enemy");
		Place("Scene/Ingame");
		Place("Scene/Player");
	}
}
