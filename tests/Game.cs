// Test helper: one fresh game per test, in this process, driven through the host's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	// Every static field of the game and the stand-ins as it was before the first test ran.
	static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();

	static Game()
	{
		foreach (Assembly a in new[] { typeof(Player).Assembly, typeof(GameObject).Assembly })
			foreach (Type t in a.GetTypes().Where(t => !t.ContainsGenericParameters))
				Snapshot(t);
		foreach (Type t in typeof(Player).Assembly.GetTypes())
			for (Type b = t.BaseType; b != null; b = b.BaseType)
				if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>)) Snapshot(b);
	}

	static void Snapshot(Type t)
	{
		RuntimeHelpers.RunClassConstructor(t.TypeHandle);
		foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
	}

	public static StringWriter Output;

	// A new game at the Logo scene with an empty data folder (or the given one); no frame has run yet.
	public static string Start(string data = null, string www = "http://127.0.0.1:9")
	{
		EngineHost.Reset();
		foreach (var pair in initial) pair.Key.SetValue(null, pair.Value);
		UnityEngine.Random.InitState(1);
		data = data ?? Directory.CreateTempSubdirectory("runner").FullName;
		EngineHost.DataFolder = data;
		EngineHost.WwwBase = www;
		Output = new StringWriter();
		Console.SetOut(Output);
		Scenes.Register();
		EngineHost.Start("Logo");
		return data;
	}

	// Runs host commands, one a line; returns what they printed.
	public static string Play(params string[] commands)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (string c in commands) Program.Command(c);
		return Output.ToString().Substring(from);
	}

	// Offline start, through the no-internet box, into the Ingame lobby.
	public static void ToLobby(string data = null)
	{
		Start(data);
		Play("net off", "wait 0.1", "touch SceneUI_SystemPopup/UIMsgBox/Button_Click", "net on", "wait 0.1");
	}

	public static T Find<T>(string path) where T : Component
	{
		GameObject go = GameObject.Find(path);
		return go == null ? null : go.GetComponent<T>();
	}

	public static string Text(string path)
	{
		UILabel label = Find<UILabel>(path);
		return label == null ? null : label.text;
	}
}
