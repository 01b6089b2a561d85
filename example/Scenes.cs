// The scenes, built as Unity loads one: root objects made inactive, components added and their fields
// set (what the inspector would hold), then activated. Art and data are blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly List<GameObject> roots = new List<GameObject>();

	// Registers the levels in build order (index = Levels value) and loads the main menu.
	public static void Start()
	{
		Host.Scenes.Clear();
		Host.Scenes.AddRange(Enum.GetNames(typeof(Levels)));
		Host.SceneBuilder = Build;
		Application.LoadLevel(Levels.Menu_Main.ToString());
		Host.Frame();
	}

	public static void Build(string name)
	{
		if (name == Levels.Menu_Main.ToString()) Menu();
		else if (name == Levels.Multiplayer_Arena.ToString()) Arena();
		else Mission(name);
		foreach (GameObject root in roots) root.SetActive(true);
		roots.Clear();
	}

	public static GameObject Root(string name, string tag = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (tag != null) go.tag = tag;
		roots.Add(go);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, bool active = true, string tag = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(GameObject parent, string name, bool active = true, string tag = null) where T : Component
	{
		return Child(parent, name, active, tag).AddComponent<T>();
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in components) go.AddComponent(t);
		return SealPrefab(go);
	}

	// An object built inactive (so no Awake runs on the asset), turned into a prefab, then marked active for its clones.
	public static GameObject SealPrefab(GameObject go)
	{
		Host.Prefab(go);
		go.SetActive(true);
		return go;
	}

	public static EventDelegate Call(MonoBehaviour target, string method)
	{
		return new EventDelegate(target, method);
	}

	public static UIButton Button(GameObject parent, string name, params EventDelegate[] onClick)
	{
		UIButton b = Add<UIButton>(parent, name);
		b.gameObject.AddComponent<BoxCollider>();
		b.onClick.AddRange(onClick);
		return b;
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		UILabel l = Add<UILabel>(parent, name);
		l.text = text;
		return l;
	}
}
