// The host's part that a Unity project keeps in its scene files: scene 0 and scene 1 "main", built in
// code with every object that the scripts find by name or take from an inspector field.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Objects are made in the order their references need: "Main Camera" exists before Interface looks
/// it up by name, and each field is filled right after its object is created.
/// </summary>
public static class Scenes
{
	// Sliders and toggles and the Interface method that their change event calls.
	public static readonly Dictionary<string, string> Wired = new Dictionary<string, string>
	{
		{ "s_volSounds", "vol_sounds" }, { "s_volMusic", "vol_music" }, { "s_scaleFactor", "opt_scaleFactor" }, { "s_sirena", "opt_siren" },
		{ "s_collision", "opt_collision" }, { "s_sellect", "opt_sellect" }, { "s_effects", "opt_effects" },
	};

	// Starts the game as the player's device would: scene 0, whose start loads scene 1.
	public static void Start(string prefsPath)
	{
		Host.Reset(prefsPath);
		// Scene 0 holds only the "tesss" object with a LevelLoader.
		Host.AddScene("start", () => Obj("tesss").AddComponent<LevelLoader>());
		Host.AddScene("main", BuildMain);
		// The Help prefab is built once, outside both scenes: a root with a Canvas and a HelpWin
		// child carrying FunctionsPrefab, registered under "prefabs/Help".
		GameObject help = UI("HelpPrefab", null);
		help.AddComponent<Canvas>();
		UI("HelpWin", help).AddComponent<FunctionsPrefab>();
		Host.AddPrefab("prefabs/Help", help);
		Host.LoadScene(0);
		// The loader gets golVL by name, then Host.Run(0.5f) follows, as a "wait 0.5" command
		// would, before the first command is read.
		GameObject.Find("tesss").SendMessage("golVL");
		Host.Run(0.5f);
	}

	/// <summary>
	/// Every object built here goes through Obj: an optional parent, then the active flag, which
	/// defaults to true.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	static GameObject UI(string name, GameObject parent, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		// UI objects are plain objects with a RectTransform added.
		go.AddComponent<RectTransform>();
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text label = UI(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Adds a label with a LoadText. num, key and cript go into NumTextXML, keyPrefs and cript,
	/// with key empty and cript false by default.
	/// </summary>
	static LoadText Say(string name, GameObject parent, int num, string key = "", bool cript = false)
	{
		Text label = Label(name, parent);
		LoadText text = label.gameObject.AddComponent<LoadText>();
		text.NumTextXML = num;
		text.keyPrefs = key;
		text.cript = cript;
		return text;
	}

	/// <summary>
	/// Adds a label with a LoadPrafs that reads the given key. The value type defaults to Int and
	/// cipher to false.
	/// </summary>
	static LoadPrafs Stored(string name, GameObject parent, string key, LoadPrafs.chose ch = LoadPrafs.chose.Int, bool cipher = false)
	{
		LoadPrafs label = Label(name, parent).gameObject.AddComponent<LoadPrafs>();
		label.key = key;
		label.ch = ch;
		label.cipher = cipher;
		return label;
	}

	static AudioSourceController Sound(GameObject go, bool music, params string[] clips)
	{
		// Only music loops.
		go.AddComponent<AudioSource>().loop = music;
		AudioSourceController controller = go.AddComponent<AudioSourceController>();
		controller.music = music;
		// Clips keep the order given, so a PlayAudio index is a position in the list: on Sounds,
		// "boom" is 2 and "start" is 13.
		controller.clips = clips.Select(c => new AudioClip(c, music ? 60f : 0.5f)).ToArray();
		return controller;
	}

	static GameObject Widget<T>(string name, GameObject parent) where T : Component, new()
	{
		GameObject go = UI(name, parent);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// Sets min, then max, then value, and adds a Background and a Fill Area holding an Image named
	/// Fill.
	/// </summary>
	static Slider Bar(string name, GameObject parent, float min = 0, float max = 1, float value = 0)
	{
		Slider bar = Widget<Slider>(name, parent).GetComponent<Slider>();
		bar.minValue = min;
		bar.maxValue = max;
		bar.value = value;
		UI("Background", bar.gameObject);
		UI("Fill", UI("Fill Area", bar.gameObject)).AddComponent<Image>();
		return bar;
	}

	static GameObject[] Row(GameObject parent, float scale, params string[] names)
	{
		return names.Select(n =>
		{
			GameObject go = UI(n, parent);
			// Callers pass 0, so each object starts with x and y scale 0 and z scale 1.
			go.transform.localScale = new Vector3(scale, scale, 1);
			return go;
		}).ToArray();
	}

	static void Window(GameObject parent, string name, params string[] buttons)
	{
		// Each window starts inactive, with caption and message labels and, for each named button,
		// a child holding a label named button.
		GameObject win = UI(name, parent, false);
		Label("caption", win);
		Label("message", win);
		foreach (string b in buttons) Label("button", UI(b, win));
	}

	static void BuildMain()
	{
		// The camera comes first because Interface.CameraGP is found by name below.
		Obj("Main Camera").AddComponent<Camera>();
		AudioSourceController music = Sound(Obj("Music"), true, "theme");
		AudioSourceController sounds = Sound(Obj("Sounds"), false, "white", "black", "boom", "bomb2", "impact", "bomb2spawn",
			"whitepop", "whitebonus", "best", "fail", "blackimpact", "freeze", "whitespawn", "start");
		AudioSourceController linear = Sound(Obj("SoundLinear"), false, "select");
		// Only SoundLinear gets a PitchController, which reads and writes its AudioSource's pitch.
		linear.gameObject.AddComponent<PitchController>();
		AudioSourceController kill = Sound(Obj("SoundKill"), false, "pop");
		AudioSourceController knock = Sound(Obj("SoundColl"), false, "knock", "knock2", "knock3", "floor");

		GameObject canvas = UI("Canvas", null);
		canvas.AddComponent<Canvas>();
		Global global = Obj("GLOBAL").AddComponent<Global>();
		global.multiply = 1;
		global.CountPoints = Label("CountPoints", canvas, "0").gameObject;

		GameObject ifaceObj = Obj("Interface");
		Interface iface = ifaceObj.AddComponent<Interface>();
		iface.AudioUI = Sound(ifaceObj, false, "click", "UIclose", "UIOpen", "message", "buy");
		// MyLoadXML gets the same Language resource that Say.ShowSay loads.
		ifaceObj.AddComponent<MyLoadXML>().Files = Resources.Load("Language/Language", typeof(TextAsset)) as TextAsset;
		iface.ParentInterface = canvas;
		iface.CameraGP = GameObject.Find("Main Camera");
		iface.Music = music.gameObject;

		iface.Message = UI("Message", canvas, false);
		// The Message backdrop is an Image with colour (0, 0, 0, 0), fully transparent.
		iface.Message.AddComponent<Image>().color = new Color(0, 0, 0, 0);
		// information has the single button "one"; question has "one" and "two".
		Window(iface.Message, "information", "one");
		Window(iface.Message, "question", "one", "two");
		iface.PreLoader = UI("PreLoader", canvas, false);
		UI("Spinner", iface.PreLoader).AddComponent<rotater>().fps = 8;

		// Main menu, hidden until the name and flag are chosen.
		GameObject menu = UI("MainMenu", canvas, false);
		iface.MainMenu = menu;
		MainMenuStart start = menu.AddComponent<MainMenuStart>();
		start.m_Music = music;
		start.flag = Widget<Image>("FlagImage", menu);
		start.platform = Widget<Image>("PlatformImage", menu);
		start.name = Label("PlayerName", menu).gameObject;
		Say("PlayLabel", Widget<UIClicker>("PlayButton", menu), 2);
		// The four menu buttons start at zero scale, and mmOptions also gets a ScalerButton whose
		// text is the label for text 6.
		iface.mmButtons = Row(menu, 0, "mmOptions", "mmShop", "mmLeaders", "mmLanguage");
		iface.mmButtons[0].AddComponent<ScalerButton>().text = Say("OptionsLabel", iface.mmButtons[0], 6).gameObject;
		// The stored points are read with cipher on. Tries and best time are plain, and best time
		// is read as a String.
		Stored("PointsLabel", menu, "point", LoadPrafs.chose.Int, true);
		Stored("TriesLabel", menu, "try");
		Stored("BestTimeLabel", menu, "BestTime", LoadPrafs.chose.String);

		// Game-play HUD.
		GameObject hud = UI("GamePlay", canvas);
		iface.GamePlayMenu = hud;
		GameObject panel = Widget<Image>("progressBarPanel", hud);
		GameObject pause = UI("PanelPausa", canvas, false);
		iface.PanelPausa = pause;
		// The record label takes text 1, key BestScores and cript true.
		Say("RecordScores", pause, 1, "BestScores", true);
		GameObject fail = UI("PanelFail", canvas, false);
		fail.AddComponent<ShowFail>();
		Label("failScore", fail);

		// Options.
		GameObject options = UI("Options", canvas, false);
		// The sliders start at Const's defaults: sounds 1, music 0.7, and a scale factor of 1
		// within 0.5 to 1.5.
		iface.s_volSounds = Bar("s_volSounds", options, 0, 1, 1).gameObject;
		iface.s_volMusic = Bar("s_volMusic", options, 0, 1, 0.7f).gameObject;
		iface.s_scaleFactor = Bar("s_scaleFactor", options, 0.5f, 1.5f, 1).gameObject;
		iface.s_scaleFactorObject = UI("ScalePreview", options);
		GameObject[] toggles = new[] { "s_sirena", "s_collision", "s_sellect", "s_effects", "Quality0", "Quality1", "Quality2", "Quality3" }
			.Select(n => Widget<Toggle>(n, options)).ToArray();
		// All toggles start on except Quality0 to Quality2. The four options are therefore on and
		// Quality3 is the chosen level, as in Const's defaults.
		foreach (GameObject t in toggles.Where(t => t.name != "Quality0" && t.name != "Quality1" && t.name != "Quality2")) t.GetComponent<Toggle>().isOn = true;
		iface.s_sirena = toggles[0];
		iface.s_collision = toggles[1];
		iface.s_sellect = toggles[2];
		iface.s_effects = toggles[3];
		// QualityLevel holds Quality0 to Quality3, so each toggle's index is its level number.
		iface.QualityLevel = toggles.Skip(4).ToArray();

		// First start: the name window, then the flag window.
		GameObject flagWin = UI("FlagWin", canvas, false);
		// EnterName starts active, while MainMenu and FlagWin start inactive.
		GameObject enter = UI("EnterName", canvas);
		EnterNameWin name = enter.AddComponent<EnterNameWin>();
		name.m_Music = music;
		name.models = Label("NameText", enter).gameObject;
		name.defText = Say("NameHint", enter, 15).gameObject;
		name.MainMenu = menu;
		name.win = enter;
		name.Flag = flagWin;

		// Shop: cost labels in BuyItem's order, and the stocks.
		GameObject shop = UI("Shop", canvas, false);
		ShopSystem shopSystem = shop.AddComponent<ShopSystem>();
		shopSystem.AudioUI = iface.AudioUI;
		shopSystem.haveMonets = Label("Money", shop).gameObject;
		// There are seven cost labels but six int stocks: bomb_radius has a cost, and its stock is
		// the Float key r_bomb.
		shopSystem.cost = new[] { "bomb", "color", "freez", "white", "black", "bomb2", "bomb_radius" }.Select(n => Label("Cost_" + n, shop).gameObject).ToArray();
		foreach (string item in new[] { "bomb", "color", "freez", "white", "black", "bomb2" }) Stored("Stock_" + item, shop, item);
		Stored("Stock_r_bomb", shop, "r_bomb", LoadPrafs.chose.Float);

		// Leaderboard, its row templates and the sort buttons.
		GameObject leaders = UI("Leaders", canvas, false);
		leaders.AddComponent<LeaderBorder>();
		LeaderBoardSample board = leaders.AddComponent<LeaderBoardSample>();
		// The name window gets the Leaders object as its board.
		name.board = leaders;
		board.Boards = Label("Boards", leaders).gameObject;
		board.BoardsScores = Label("BoardsScores", leaders).gameObject;
		board.BoardsScoresTimes = Label("BoardsScoresTimes", leaders).gameObject;
		board.BoardsFlag = UI("BoardsFlag", leaders);
		board.BoardsPlatform = UI("BoardsPlatform", leaders);
		board.PanelGroup = UI("PanelGroup", leaders);
		board.NameGroup = UI("NameGroup", board.PanelGroup);
		board.SelectPanel = UI("SelectPanel", board.PanelGroup);
		// x is raised before each use, so the five templates sit at x -160, -120, -80, -40 and 0.
		// Names starting with Text become labels and the others Images.
		float x = -200;
		foreach (string n in new[] { "flag", "platforms", "TextName0", "TextScore0", "TextTime0" })
		{
			GameObject template = n.StartsWith("Text") ? Label(n, board.NameGroup).gameObject : Widget<Image>(n, board.NameGroup);
			template.transform.localPosition = new Vector3(x += 40, 0, 0);
			// Every Behaviour on a template is disabled, so Show does not list the template texts
			// and images.
			foreach (Behaviour b in template.GetComponents<Behaviour>()) b.enabled = false;
		}
		GameObject dreamlo = Obj("dreamloPrefab");
		// Both dreamlo components sit on one object, which their static Get methods find by type.
		dreamlo.AddComponent<dreamloLeaderBoard>();
		dreamlo.AddComponent<dreamloPromoCode>();
		GameObject sortPanel = UI("SortPanel", leaders);
		// The sort panel starts with y scale 0, and its six buttons start at zero scale.
		sortPanel.transform.localScale = new Vector3(1, 0, 1);
		iface.SortButtons = Row(sortPanel, 0, "sort_flag", "sort_platforms", "sort_day", "sort_week", "sort_month", "sort_year");

		GameObject patternBack = UI("PatternBack", canvas, false);
		patternBack.AddComponent<Button>().enabled = false;
		iface.PatternWin = Row(patternBack, 0, "PatternWin")[0];
		Widget<Image>("Pattern", canvas).AddComponent<LoadPattern>();
		Widget<Text>("SaveName", canvas).AddComponent<SavePrafs>();

		LoaderTextServer like = UI("LikeButton", canvas).AddComponent<LoaderTextServer>();
		like.text = Label("LikeCount", like.gameObject).gameObject;
		GameObject promotions = UI("Promotions", canvas, false);
		Loader loader = promotions.AddComponent<Loader>();
		loader.firstButt = Widget<Image>("PromoButton", promotions);
		// The promo button starts transparent and inactive.
		loader.firstButt.GetComponent<Image>().color = new Color(1, 1, 1, 0);
		loader.firstButt.SetActive(false);

		// The field: the generator above it, the floor under it, and the sphere and bonus templates.
		GameObject folder = Obj("FolderSphere");
		GameObject genObj = Obj("generator");
		genObj.transform.localPosition = new Vector3(0, 6, 0);
		Generator gen = genObj.AddComponent<Generator>();
		gen.m_Sounds = sounds;
		gen.m_Music = music.gameObject;
		gen.FolderSphere = folder;
		gen.PanelFail = fail;
		gen.speedGen = 1;
		gen.SpeedPluse = 0.01f;
		gen.SphereLimit = 40;
		gen.TimeBonus = new[] { 15, 20, 25, 30, 35, 40 };
		// TextCount is the one HUD label made inactive.
		gen.TextCount = Label("TextCount", hud, "", false);
		gen.TextCountKill = Label("TextCountKill", hud);
		gen.TextTime = Label("TextTime", hud);
		gen.progressBarPanel = panel.AddComponent<Button>();
		gen.progreessBar = Bar("progreessBar", hud);
		gen.progreessBarScores = Bar("progreessBarScores", hud);
		// UIbonus puts black before white, unlike the Bonuses slots below, where white is 2 and
		// black is 4.
		gen.UIbonus = new[] { "UIbomb", "UIcolor", "UIfreez", "UIblack", "UIwhite", "UIbomb2" }.Select(n => Widget<Animation>(n, hud)).ToArray();
		gen.Sirena = Obj("Sirena");
		gen.Sirena.AddComponent<AudioSource>().clip = new AudioClip("siren", 2f);

		GameObject floor = Obj("Floor");
		floor.transform.localPosition = new Vector3(0, -94, 0);
		// The floor circle, radius 100 and centred at y -94, reaches up to y 6, the generator's
		// height.
		floor.AddComponent<CircleCollider2D>().radius = 100;
		floor.AddComponent<AudioSource>().clip = new AudioClip("knock", 0.2f);
		floor.AddComponent<SoundeCollider>();
		GameObject shot = Obj("ScoreTextShot");
		shot.transform.localPosition = new Vector3(0, 100, 0);
		// ScoreTextShot starts at zero scale. Once it has text, Show lists its TextMesh as a
		// popup.
		shot.transform.localScale = new Vector3(0, 0, 0);
		shot.AddComponent<TextMesh>();
		shot.AddComponent<Renderer>();

		// slot is shared by every call of the lambda, so the ten templates line up at y 100 from x
		// -100 to -10, ten apart, in creation order.
		int slot = 0;
		System.Func<string, eyeLogic.Bonus, eyeLogic.clr, GameObject> sphere = (n, bonus, colour) =>
		{
			GameObject go = Obj("template_" + n);
			go.transform.localPosition = new Vector3(-100 + 10 * slot++, 100, 0);
			eyeLogic eye = go.AddComponent<eyeLogic>();
			eye.bonus = bonus;
			eye.color = colour;
			// Plain spheres carry no bonus score; each bonus template gets 5.
			eye.BunusScore = bonus == eyeLogic.Bonus.def ? 0 : 5;
			eye.Gen = genObj;
			eye.m_volumeLinear = linear;
			eye.m_KillObjects = kill;
			// m_KillObjects and m_KillObject both get the SoundKill controller.
			eye.m_KillObject = kill;
			eye.m_CollShperes = knock;
			eye.m_Sounds = sounds;
			go.AddComponent<CircleCollider2D>();
			go.AddComponent<Rigidbody2D>();
			go.AddComponent<AudioSource>();
			// The select child starts inactive.
			Obj("select", go, false).AddComponent<Renderer>();
			Obj("particles", go).AddComponent<ParticleSystem>();
			Obj("blackParticles", go).AddComponent<ParticleSystem>();
			return go;
		};
		gen.eyes = new[] { sphere("red", eyeLogic.Bonus.def, eyeLogic.clr.red), sphere("green", eyeLogic.Bonus.def, eyeLogic.clr.green),
			sphere("blue", eyeLogic.Bonus.def, eyeLogic.clr.blue), sphere("purpur", eyeLogic.Bonus.def, eyeLogic.clr.purpur) };
		// Bonuses slots as Starter reads them: 0 bomb, 1 colour, 2 white, 3 freeze, 4 black, 5 bomb2.
		gen.Bonuses = new[] { sphere("bomb", eyeLogic.Bonus.exp, eyeLogic.clr.bomb), sphere("coloring", eyeLogic.Bonus.color, eyeLogic.clr.coloring),
			sphere("white", eyeLogic.Bonus.white, eyeLogic.clr.white), sphere("freez", eyeLogic.Bonus.freeztime, eyeLogic.clr.freez),
			sphere("black", eyeLogic.Bonus.black, eyeLogic.clr.black), sphere("bomb2", eyeLogic.Bonus.bomb2, eyeLogic.clr.bomb2) };
	}
}
