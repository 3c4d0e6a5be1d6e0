using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the example as a new process would, and plays it with the example's commands.
static class Play
{
	public static StringWriter Log;

	// The project's static state as a new process has it.
	static readonly Dictionary<FieldInfo, object> first = new[] { typeof(GameLogic), typeof(Const), typeof(myUtils) }
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public)).ToDictionary(f => f, f => f.GetValue(null));

	// Requests go to the given proxy; by default to a closed loopback port, so they fail as offline.
	public static void Start(string prefs = null, string proxy = "http://127.0.0.1:9")
	{
		HttpClient.DefaultProxy = new WebProxy(proxy);
		foreach (var field in first) field.Key.SetValue(null, field.Value);
		Log = new StringWriter();
		Console.SetOut(Log);
		Host.Seed(3);
		Scenes.Start(prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
	}

	// A player named Bob with the ru flag, at the main menu.
	public static void Named(string proxy = "http://127.0.0.1:9")
	{
		Start(null, proxy);
		Do("type Bob", "call EnterName Do FlagWin", "call Interface ChoseFlag ru", "call Interface SavePrefsFlag",
			"call Interface CloseWin FlagWin", "call Interface OpenWin MainMenu");
	}

	public static void Do(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
	}

	public static GameObject Find(string name) { return Host.FindAny(name); }
	public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
	public static string Text(string name) { return Get<Text>(name).text; }
	public static Generator Gen { get { return Get<Generator>("generator"); } }

	// Spheres set in a touching row (0.7 apart) above the field, as they would lie after falling.
	public static GameObject[] Row(params GameObject[] spheres)
	{
		for (int i = 0; i < spheres.Length; i++) spheres[i].transform.position = new Vector3(0.7f * i, 20, 0);
		Host.Frame();
		return spheres;
	}

	public static GameObject[] Same(int count)
	{
		return Commands.Spheres().GroupBy(s => s.name).First(g => g.Count() >= count && g.Key.StartsWith("eyes")).Take(count).ToArray();
	}

	public static GameObject Sphere(string name) { return Commands.Spheres().First(s => s.name == name); }

	public static string Drag(params GameObject[] spheres)
	{
		var all = Commands.Spheres().ToList();
		return "drag " + string.Join(" ", spheres.Select(s => all.IndexOf(s)));
	}

	// Plays until a sphere of that name has spawned.
	public static GameObject Spawned(string name)
	{
		for (int i = 0; i < 3000 && !Commands.Spheres().Any(s => s.name == name); i++) Host.Frame();
		return Sphere(name);
	}
}
