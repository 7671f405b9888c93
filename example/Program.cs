// The example plays Unity's part for the game's scripts (it is not Unity): it adds the scenes and prefabs,
// loads a scene, runs frames and turns typed commands into clicks and key presses.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Commands come from standard input, one per line; Run takes any TextReader, so the same loop
	/// can be fed from elsewhere.
	/// </summary>
	public static void Main(string[] args)
	{
		Run(args, Console.In);
	}

	// Unity's part: scenes and prefabs added, the PlayerPrefs file beside the binary, the first scene loaded.
	public static void Run(string[] args, TextReader input)
	{
		Scenes.Add();
		PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		Engine.QuitRequested = false;
		// The first argument names the starting scene; without one, the game starts at MainScreen.
		Engine.Load(args.Length > 0 ? args[0] : "MainScreen");
		Engine.Frame();
		string line;
		// The loop ends at end of input, at a line that trims to quit, or once
		// Engine.QuitRequested is set, as Application.Quit does; PlayerPrefs are saved in each of
		// these cases.
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null && line.Trim() != "quit")
			Command(line);
		PlayerPrefs.Save();
	}

	public static void Command(string line)
	{
		// Splitting drops empty words, so extra spaces are allowed. Each form checks its word
		// count and its target before acting, and any other line prints cannot do: toggle
		// SoundToggle off sets that toggle off, while click NoSuchButton is refused.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode key;
		float seconds;
		if (words.Length == 2 && words[0] == "click" && Find<Button>(words[1]) != null)
			Click(words[1]);
		else if (words.Length == 3 && words[0] == "toggle" && Find<Toggle>(words[1]) != null && (words[2] == "on" || words[2] == "off"))
			Toggle(words[1], words[2] == "on");
		else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out key))
			Key(key);
		else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
			Wait(seconds);
		else if (words.Length == 1 && words[0] == "show")
			Console.Write(Show());
		else
			Console.WriteLine("cannot do: " + line);
	}

	/// <summary>
	/// Gives null both when no object has the name and when that object has no T component.
	/// </summary>
	static T Find<T>(string name) where T : class
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.GetComponent<T>();
	}

	public static void Click(string name)
	{
		Button button = Find<Button>(name);
		Engine.Frame(() => button.onClick.Invoke());
	}

	public static void Toggle(string name, bool on)
	{
		Toggle toggle = Find<Toggle>(name);
		Engine.Frame(() => toggle.isOn = on);
	}

	public static void Key(KeyCode key)
	{
		Engine.Press(key);
		Engine.Frame();
	}

	public static void Wait(float seconds)
	{
		// Runs sixty frames a second, rounded: wait 0.5 runs 30 frames, wait 0.01 runs one, and
		// wait 0.005 runs none. A quit stops it early.
		for (int i = 0; i < Math.Round(seconds * 60f) && !Engine.QuitRequested; i++)
			Engine.Frame();
	}

	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		text.AppendFormat(CultureInfo.InvariantCulture, "scene={0} timeScale={1} fullScreen={2}\n", Application.loadedLevelName, Time.timeScale, Screen.fullScreen);
		foreach (GameObject go in Engine.Objects)
			if (go.transform.parent == null)
				Show(go, 0, text);
		return text.ToString();
	}

	static void Show(GameObject go, int depth, StringBuilder text)
	{
		// An inactive object hides its whole subtree from the listing.
		if (!go.activeInHierarchy)
			return;
		text.Append(' ', depth * 2).Append(go.name);
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is Text) text.Append(" text=\"" + ((Text)c).text + "\"");
			if (c is Toggle) text.Append(((Toggle)c).isOn ? " on" : " off");
			// Fill and width are printed only when they differ from 1 and 0. Width keeps at most
			// one decimal, so 160 prints as 160 and 80.5 as 80.5.
			if (c is Image && ((Image)c).fillAmount != 1f) text.Append(" fill=" + ((Image)c).fillAmount.ToString(CultureInfo.InvariantCulture));
			if (c is Image && ((Image)c).sprite) text.Append(" sprite=" + ((Image)c).sprite.name);
			if (c is Image && ((Image)c).rectTransform.sizeDelta.x != 0f) text.Append(" width=" + ((Image)c).rectTransform.sizeDelta.x.ToString("0.#", CultureInfo.InvariantCulture));
			if (c is SpriteRenderer && ((SpriteRenderer)c).sprite) text.Append(" sprite=" + ((SpriteRenderer)c).sprite.name);
			if (c is Animator && ((Animator)c).state != null) text.Append(" state=" + ((Animator)c).state);
			if (c is AudioSource && ((AudioSource)c).isPlaying) text.Append(" playing=" + ((AudioSource)c).clip.name);
			if (c is Rigidbody2D) text.AppendFormat(CultureInfo.InvariantCulture, " pos=({0:0.##},{1:0.##})", c.transform.position.x, c.transform.position.y);
		}
		text.Append('\n');
		for (int i = 0; i < go.transform.childCount; i++)
			Show(go.transform.GetChild(i).gameObject, depth + 1, text);
	}
}
