// The start: registers the scene builders (the start's Scene* classes stand in for the Unity scene files),
// loads the first scene and runs the frame loop, reading typed host commands from standard input.
using System;
using System.Collections.Generic;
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

	// NAME is the first active object of that name; NAME#N the Nth, in the order show lists them.
	static GameObject Find(string name)
	{
		int hash = name.LastIndexOf('#');
		GameObject go = hash < 0 ? GameObject.Find(name)
			: Shown().Where(g => g.name == name.Substring(0, hash)).ElementAtOrDefault(int.Parse(name.Substring(hash + 1)) - 1);
		if (go == null) throw new ArgumentException("no active object " + name);
		return go;
	}

	// Every active object, each before its children, as show lists them.
	static IEnumerable<GameObject> Shown()
	{
		return GameObject.All.Where(g => g.transform.parent == null).ToList().SelectMany(Shown);
	}

	static IEnumerable<GameObject> Shown(GameObject go)
	{
		if (!go.activeSelf) return Enumerable.Empty<GameObject>();
		return new[] { go }.Concat(Enumerable.Range(0, go.transform.childCount).SelectMany(i => Shown(go.transform.GetChild(i).gameObject)));
	}

	// A touch lands on an active child that covers its object and takes touches (has a button), as the skill's cool-down clock does.
	static GameObject Touched(GameObject go)
	{
		foreach (Transform child in go.transform)
		{
			if (child.gameObject.activeSelf && child.GetComponent<Button>() != null) return Touched(child.gameObject);
		}
		return go;
	}

	static void Command(string cmd, string rest)
	{
		string[] a = rest.Split(' ', cmd == "send" ? 3 : 2, StringSplitOptions.RemoveEmptyEntries);
		switch (cmd)
		{
			case "send": Find(a[0]).SendMessage(a[1], a.Length > 2 ? a[2] : null); break; // a string argument is converted to the parameter type
			case "click":
				GameObject b = Touched(Find(a[0]));
				Button button = b.GetComponent<Button>();
				BoxCollider collider = b.GetComponent<BoxCollider>();
				// Unity's event system and NGUI's camera pass over a disabled button and a switched-off collider.
				if ((button != null && !button.interactable) || (collider != null && !collider.enabled)) Console.WriteLine(b.name + " takes no touch");
				else if (button != null) button.onClick.Invoke();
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
			case "scroll":
				string[] xy = a[1].Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Find(a[0]).GetComponent<ScrollRect>().normalizedPosition = new Vector2(Number(xy[0]), Number(xy[1]));
				break;
			case "wait": EngineLoop.Run(Number(a[0])); break;
			case "show": Show(); break;
			default: Console.WriteLine("commands: send OBJECT METHOD [ARG], click OBJECT, type OBJECT TEXT, scroll OBJECT X Y, key KEYCODE, gui LABEL, wait SECONDS, show, quit (OBJECT or OBJECT#N)"); break;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
	}

	static void Show()
	{
		foreach (GameObject go in Shown().ToList()) Show(go);
	}

	static void Show(GameObject go)
	{
		int depth = 0;
		for (Transform p = go.transform.parent; p != null; p = p.parent) depth++;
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
	}
}
