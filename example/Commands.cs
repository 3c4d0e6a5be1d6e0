// The host's input: typed commands that do what the player's taps, drags and keys would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	public const string Help = "commands: wait S | call OBJECT METHOD [ARG] | set OBJECT VALUE | click OBJECT | drag I J K... | type TEXT | key escape | show | quit";

	// Runs one command, then one frame.
	public static void Run(string line)
	{
		// Words are split on single spaces, so a doubled space gives an empty word. The second
		// word, if any, is looked up as an object for every command, even where it is a number or
		// text.
		string[] w = line.Trim().Split(' ');
		GameObject target = w.Length > 1 ? Host.FindAny(w[1]) : null;
		switch (w[0])
		{
			case "wait":
				Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "call":
				// Words from the fourth on are joined back with single spaces, so "call Obj Say
				// hello there" passes "hello there" as one argument, converted by Arg.
				if (w.Length > 3) target.SendMessage(w[2], Arg(target, w[2], string.Join(" ", w.Skip(3))));
				else target.SendMessage(w[2]);
				break;
			case "set":
				if (target.GetComponent<Slider>() != null) target.GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture);
				if (target.GetComponent<Toggle>() != null) target.GetComponent<Toggle>().isOn = bool.Parse(w[2]);
				// Wired gives the Interface method tied to this widget's change event, and that
				// method is sent by name after the value is set.
				if (Scenes.Wired.ContainsKey(w[1])) GameObject.Find("Interface").SendMessage(Scenes.Wired[w[1]]);
				// For a name such as Quality2, Substring(7) leaves "2", which is sent as the int
				// argument of Interface's Quality; the typed value is not used for this.
				if (w[1].StartsWith("Quality")) GameObject.Find("Interface").SendMessage("Quality", int.Parse(w[1].Substring(7)));
				break;
			case "click":
				// Each IPointerClickHandler on the object gets its own new, empty
				// PointerEventData.
				foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(new PointerEventData());
				break;
			case "drag":
				GameObject[] spheres = Spheres();
				// Indices count FolderSphere's children in Spheres' order. "drag 0 3 5" presses on
				// sphere 0, enters 3 and then 5 one frame apart, and after another frame sends
				// OnMouseUp to sphere 0 while the mouse is still over sphere 5.
				GameObject first = spheres[int.Parse(w[1])];
				Mouse(first).SendMessage("OnMouseDown");
				foreach (string j in w.Skip(2))
				{
					Host.Frame();
					Mouse(spheres[int.Parse(j)]).SendMessage("OnMouseEnter");
				}
				Host.Frame();
				first.SendMessage("OnMouseUp");
				break;
			case "type":
				// Substring(4) drops "type", and the two-character escapes \b and \n become a
				// backspace and a newline, so "type ab\b" types a, b and then a backspace.
				Host.Type(line.Trim().Substring(4).TrimStart().Replace("\\b", "\b").Replace("\\n", "\n"));
				break;
			case "key":
				// The second word is not read: every key command presses Escape.
				Host.PressKey(KeyCode.Escape);
				break;
			case "show":
				Console.Write(Show());
				break;
			default:
				Console.WriteLine(Help);
				// An unknown word prints the help and returns before the frame, so no time passes.
				return;
		}
		// Every command that is known ends with one frame.
		Host.Frame();
	}

	// The ARG as the method takes it: the object of that name, a number, or the text.
	static object Arg(GameObject target, string method, string arg)
	{
		// Finds the first public or non-public instance method of that name with one parameter
		// among the object's MonoBehaviours. With none, type is null and the text passes
		// unchanged.
		Type type = target.GetComponents<MonoBehaviour>().SelectMany(m => m.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0].ParameterType).FirstOrDefault();
		if (type == typeof(GameObject)) return Host.FindAny(arg);
		if (type == typeof(int)) return int.Parse(arg);
		if (type == typeof(float)) return float.Parse(arg, CultureInfo.InvariantCulture);
		return arg;
	}

	public static GameObject[] Spheres()
	{
		GameObject folder = GameObject.Find("FolderSphere");
		// Enumerating a Transform gives its direct children, so only spheres parented to
		// FolderSphere count, in child order.
		return folder.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g != null).ToArray();
	}

	static GameObject Mouse(GameObject sphere)
	{
		Vector3 p = sphere.transform.position;
		// World units map to 100 pixels from the screen centre. A sphere at (1, -2) on an 800 by
		// 600 screen puts the mouse at (500, 100).
		Host.SetMouse(new Vector3(p.x * 100 + Screen.width / 2f, p.y * 100 + Screen.height / 2f, 0));
		return sphere;
	}

	// Active texts and popups, spheres, counters and the sounds that play.
	public static string Show()
	{
		var s = new StringBuilder();
		foreach (Text t in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>().Where(t => t.enabled && t.text != string.Empty))
			s.AppendLine("text " + t.name + ": " + t.text);
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Where(t => !string.IsNullOrEmpty(t.text)))
			s.AppendLine("popup " + t.name + ": " + t.text);
		foreach (Image i in UnityEngine.Object.FindObjectsOfType(typeof(Image)).Cast<Image>().Where(i => i.enabled && i.sprite != null))
			s.AppendLine("image " + i.name + ": " + i.sprite.name + " " + i.sprite.texture.width + "x" + i.sprite.texture.height);
		GameObject[] spheres = Spheres();
		for (int i = 0; i < spheres.Length; i++)
		{
			eyeLogic eye = spheres[i].GetComponent<eyeLogic>();
			s.AppendLine("sphere " + i + " " + eye.name + " " + eye.color + " " + eye.transform.position + (eye.sel ? " selected" : string.Empty));
		}
		// With no generator object the counter line is left out; when there is one, GLOBAL must
		// exist for the points.
		Generator gen = GameObject.Find("generator")?.GetComponent<Generator>();
		if (gen != null)
			s.AppendLine("KillCount " + gen.KillCount + ", SphereCount " + gen.SphereCount + "/" + gen.SphereLimit + ", points " + GameObject.Find("GLOBAL").GetComponent<Global>().points
				+ ", pause " + GameLogic.pausa + ", time scale " + Time.timeScale);
		foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(a => a.isPlaying))
			s.AppendLine("playing " + a.name + ": " + a.clip.name + " volume " + a.volume.ToString("0.##") + " pitch " + a.pitch.ToString("0.##"));
		return s.ToString();
	}
}
