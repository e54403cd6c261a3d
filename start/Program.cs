// The start: registers the scene builders (the start's Scene* classes stand in for the Unity scene files),
// loads the first scene and runs the frame loop, reading typed host commands from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void RegisterScenes()
	{
		foreach (Type t in typeof(Program).Assembly.GetTypes())
		{
			if (!t.IsPublic || !t.IsAbstract || !t.IsSealed || !t.Name.StartsWith("Scene")) continue;
			MethodInfo build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static, Type.EmptyTypes);
			if (build != null) SceneManager.RegisterScene(t.Name, (Action)Delegate.CreateDelegate(typeof(Action), build));
		}
	}

	static void Main(string[] args)
	{
		GameServer.GameServerHost.Start();
		RegisterScenes();
		SceneManager.LoadScene(args.Length > 0 ? args[0] : "ScenePermission");
		EngineLoop.Run(0.1f);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
	}

	// Runs one typed command, then some frames; an error in the game's handler is logged, as Unity's event system does.
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try { Command(w[0], w.Length > 1 ? w[1] : ""); }
		catch (Exception e) { e = e.InnerException ?? e; Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
		EngineLoop.Run(0.1f);
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	static void Command(string cmd, string rest)
	{
		string[] a = rest.Split(' ', cmd == "send" ? 3 : 2, StringSplitOptions.RemoveEmptyEntries);
		switch (cmd)
		{
			case "send": Find(a[0]).SendMessage(a[1], a.Length > 2 ? a[2] : null); break; // a string argument is converted to the parameter type
			case "click":
				GameObject b = Find(a[0]);
				if (b.GetComponent<Button>() != null) b.GetComponent<Button>().onClick.Invoke();
				else b.SendMessage("OnClick"); // as NGUI's camera does for a touched UIButton
				break;
			case "type":
				GameObject t = Find(a[0]);
				string text = a.Length > 1 ? a[1] : "";
				if (t.GetComponent<UIInput>() != null) t.GetComponent<UIInput>().value = text;
				else t.GetComponent<InputField>().text = text;
				break;
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[0], true)); break;
			case "gui": GUILayout.Press(rest); break;
			case "wait": EngineLoop.Run(float.Parse(a[0], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "show": Show(); break;
			default: Console.WriteLine("commands: send OBJECT METHOD [ARG], click OBJECT, type OBJECT TEXT, key KEYCODE, gui LABEL, wait SECONDS, show, quit"); break;
		}
	}

	static void Show()
	{
		foreach (GameObject go in GameObject.All.Where(g => g.transform.parent == null).ToList()) Show(go, 0);
	}

	static void Show(GameObject go, int depth)
	{
		if (!go.activeSelf) return;
		string s = new string(' ', depth * 2) + go.name;
		string text = go.GetComponent<UILabel>()?.text ?? go.GetComponent<Text>()?.text ?? go.GetComponent<UIInput>()?.value ?? go.GetComponent<InputField>()?.text;
		if (text != null) s += " text=\"" + text.Replace("\n", "\\n") + "\"";
		string sprite = go.GetComponent<Image>()?.sprite?.name ?? go.GetComponent<UITexture>()?.mainTexture?.name ?? go.GetComponent<RawImage>()?.texture?.name;
		if (sprite != null) s += " sprite=" + sprite;
		Button button = go.GetComponent<Button>();
		if (button != null) s += " interactable=" + button.interactable;
		BoxCollider collider = go.GetComponent<BoxCollider>();
		if (collider != null && !collider.enabled) s += " collider=off";
		string anim = go.GetComponent<Animator>()?.mLastState;
		if (anim != null) s += " anim=" + anim;
		Console.WriteLine(s);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
	}
}
