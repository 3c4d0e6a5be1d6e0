/*
 * Plays the game through Play's text commands and checks the menus: options that persist across a
 * restart read from the same prefs file, window fades, the collision sound option, language
 * switching, shop prices and stock, stored-value labels, animated button groups, prefab windows,
 * the spinner and message boxes. Each test begins with Play.Named, so it starts from a fresh
 * process state with a named player at the main menu. Host.PrefsPath is reused with Play.Start to
 * imitate the next launch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reads the text of the "message" child of the information window, where shop refusals appear.
	/// </summary>
	static string Message() { return Play.Find("information").transform.Find("message").GetComponent<Text>().text; }

	[Fact]
	public void Options_set_volumes_size_toggles_and_quality_and_come_back_next_start()
	{
		Play.Named();
		Play.Do("call Interface openOptions Options", "wait 0.5");
		Assert.Equal(1f, Play.Get<CanvasGroup>("Options").alpha);
		// Once the fade has finished, no AlphaGroup component may be left on the window.
		Assert.Null(Play.Get<AlphaGroup>("Options"));
		// Each set command sets a slider or toggle by object name; save_settings then writes the
		// values, and closeOptions starts the fade-out.
		Play.Do("set s_volSounds 0.5", "set s_volMusic 0.3", "set s_scaleFactor 1.2", "set s_sirena false", "set s_collision false",
			"set s_sellect false", "set s_effects false", "set Quality1 true", "call Interface save_settings", "call Interface closeOptions Options", "wait 0.5");
		Assert.Equal(0.5f, AudioManager.instance.SFX_VOLUME);
		Assert.Equal(0.3f, Play.Get<AudioSource>("Music").volume, 3);
		Assert.Equal(1.2f, Play.Find("ScalePreview").transform.localScale.x);
		Assert.False(Play.Find("Options").activeInHierarchy);

		// Restarting with the same prefs file checks that the saved options are loaded back into
		// Const and into the controls.
		Play.Start(Host.PrefsPath);
		Assert.Equal(0.5f, Const.volumeFx);
		Assert.False(Const.SoundSiren || Const.SoundCollision || Const.SoundSelect || Const.Effects);
		Assert.Equal(1, Const.QualityLevel);
		Assert.Equal(0.3f, Play.Get<Slider>("s_volMusic").value, 3);
		Assert.True(Play.Get<Toggle>("Quality1").isOn);
		// The portrait sphere scale of 0.8 times the saved factor of 1.2 gives 0.96.
		Assert.Equal(0.96f, Play.Find("template_red").transform.localScale.x, 3);
	}

	[Fact]
	public void Fades_stop_at_their_target_and_a_window_closed_while_opening_fades_out()
	{
		Play.Named();
		// Closing right after opening must turn the fade around, so after 0.06 s the alpha lies
		// strictly between the ends.
		Play.Do("call Interface openOptions Options", "call Interface closeOptions Options", "wait 0.06");
		Assert.InRange(Play.Get<CanvasGroup>("Options").alpha, 0.01f, 0.99f);

		GameObject menu = Play.Find("MainMenu");
		CanvasGroup group = menu.GetComponent<CanvasGroup>() ?? menu.AddComponent<CanvasGroup>();
		// Fades are tried from both below and above the target of 0.5, so overshoot in either
		// direction would fail the equality check.
		foreach (float from in new[] { 0f, 1f })
		{
			group.alpha = from;
			myUtils.AlphaGroup(menu, 0.5f, 0.1f);
			Play.Do("wait 0.3");
			Assert.Equal(0.5f, group.alpha);
		}
	}

	[Fact]
	public void Collision_sounds_play_only_while_the_collision_option_is_on()
	{
		Play.Named();
		// Three seconds let spheres fall and collide, which must set a clip on SoundColl and
		// change the Floor pitch.
		Play.Do("call Interface PlayGame", "wait 3");
		Assert.NotNull(Play.Get<AudioSource>("SoundColl").clip);
		Assert.NotEqual(1f, Play.Get<AudioSource>("Floor").pitch);

		Play.Named();
		// With the option off, a collision must leave no clip and the pitch at 1.
		Play.Do("set s_collision false", "call Interface PlayGame", "wait 3");
		Assert.Null(Play.Get<AudioSource>("SoundColl").clip);
		Assert.Equal(1f, Play.Get<AudioSource>("Floor").pitch);
	}

	[Fact]
	public void Choosing_a_language_switches_shown_texts_and_those_enabled_later()
	{
		Play.Named();
		Play.Do("call Interface ChoseLanguage Rus");
		Assert.Equal("Играть", Play.Text("PlayLabel"));
		// RecordScores is enabled only later, by the pause, and it must still appear in the chosen
		// language.
		Play.Do("call Interface PlayGame", "call Interface pausa");
		Assert.Equal("Рекорд: 0", Play.Text("RecordScores"));
		Play.Do("call Interface ChoseLanguage Eng");
		Assert.Equal("Play", Play.Text("PlayLabel"));
	}

	[Fact]
	public void Buying_takes_the_shown_price_adds_to_the_stock_and_raises_the_next_price()
	{
		Play.Named();
		// Points are written straight to prefs before the shop opens, so the shop reads them on
		// opening.
		PlayerPrefs.SetInt("point", 100000);
		Play.Do("call Interface OpenWin Shop");
		Assert.Equal("3000", Play.Text("Cost_bomb"));
		// Each pair holds an item and the price it costs, and each buy adds five to its stock. The
		// shown price afterwards is Cipher.Cip of twice that price, so every price doubles. The
		// six prices sum to 53000, which leaves 47000 of 100000; the radius upgrade then takes
		// 100, leaving 46900.
		foreach (var item in new[] { ("bomb", 1000), ("color", 1500), ("freez", 4500), ("white", 10000), ("black", 30000), ("bomb2", 6000) })
		{
			Play.Do("call Shop BuyItem " + item.Item1);
			Assert.Equal(5, PlayerPrefs.GetInt(item.Item1));
			Assert.Equal(Cipher.Cip(2 * item.Item2).ToString(), Play.Text("Cost_" + item.Item1));
		}
		Play.Do("call Shop BuyItem bomb_radius");
		Assert.Equal(0.01f, PlayerPrefs.GetFloat("r_bomb"), 4);
		Assert.Equal("600", Play.Text("Cost_bomb_radius"));
		Assert.Equal(46900, PlayerPrefs.GetInt("point"));
		// In these asserts the Money label shows three times the stored points: 46900 is shown as
		// 140700, and 7 is shown as 21 further down.
		Assert.Equal("140700", Play.Text("Money"));
		Assert.Equal("5", Play.Text("Stock_bomb"));
	}

	[Fact]
	public void The_shop_shows_saved_prices_and_refuses_without_points_or_with_a_full_stock()
	{
		Play.Named();
		PlayerPrefs.SetInt("point", 10000);
		Play.Do("call Interface OpenWin Shop", "call Shop BuyItem white");
		// After the white bonus is bought for 10000, the restart must show its doubled price.
		// Black, which was not bought, keeps its base price.
		Play.Start(Host.PrefsPath);
		Play.Do("call Interface OpenWin Shop");
		Assert.Equal("60000", Play.Text("Cost_white"));
		Assert.Equal("90000", Play.Text("Cost_black"));
		Play.Do("call Shop BuyItem bomb", "wait 0.5");
		Assert.Equal("Not enough points", Message());
		// With zero points and a stock of 50, the full-stock message is expected rather than the
		// points message.
		PlayerPrefs.SetInt("bomb", 50);
		Play.Do("call Shop BuyItem bomb");
		Assert.Equal("The stock is full", Message());
	}

	[Fact]
	public void Labels_show_stored_values_SavePrafs_stores_its_text_and_the_pattern_stays()
	{
		Play.Named();
		PlayerPrefs.SetInt("point", 7);
		PlayerPrefs.SetInt("try", 2);
		PlayerPrefs.SetFloat("r_bomb", 0.05f);
		PlayerPrefs.SetInt("BestScores", 4);
		// Opening these windows and pausing enables the labels, which then read the stored prefs.
		// The radius is shown unchanged at 0.05, while the points and best score are shown
		// tripled.
		Play.Do("call Interface OpenWin Shop", "call Interface CloseWin MainMenu", "call Interface OpenWin MainMenu", "call Interface pausa");
		Assert.Equal("21", Play.Text("PointsLabel"));
		Assert.Equal("2", Play.Text("TriesLabel"));
		Assert.Equal("0.05", Play.Text("Stock_r_bomb"));
		Assert.Equal("Best: 12", Play.Text("RecordScores"));
		Play.Get<Text>("SaveName").text = "hello";
		// SavePrefsStr stores the SaveName text under the key given as its argument.
		Play.Do("call SaveName SavePrefsStr note");
		Assert.Equal("hello", PlayerPrefs.GetString("note"));

		string pattern = Play.Get<Image>("Pattern").sprite.name;
		// The chosen pattern sprite must survive a restart.
		Play.Start(Host.PrefsPath);
		Assert.Equal(pattern, Play.Get<Image>("Pattern").sprite.name);
	}

	[Fact]
	public void Menu_and_sort_buttons_grow_and_shrink_in_turn_ignoring_taps_while_animating()
	{
		Play.Named();
		Interface ui = Play.Get<Interface>("Interface");
		// The second tap arrives while the first animation is still running and is ignored, so the
		// buttons end fully grown and opt is on.
		Play.Do("call Interface mmButt", "call Interface mmButt", "wait 0.6");
		Assert.Equal(Interface.boptions.on, ui.opt);
		Assert.All(ui.mmButtons, b => Assert.Equal(1f, b.transform.localScale.x, 3));
		// A tap after the animation has finished shrinks the buttons back to zero.
		Play.Do("call Interface mmButt", "wait 0.6");
		Assert.All(ui.mmButtons, b => Assert.Equal(0f, b.transform.localScale.x, 3));

		// The sort panel follows the same rule: the second tap is ignored while the panel
		// animates, and a later tap collapses it.
		Play.Do("call Interface OpenWin Leaders", "call Interface ShowSortButton SortPanel", "call Interface ShowSortButton SortPanel", "wait 1");
		Assert.Equal(1f, Play.Find("SortPanel").transform.localScale.y);
		Assert.All(ui.SortButtons, b => Assert.Equal(1f, b.transform.localScale.x));
		Play.Do("call Interface ShowSortButton SortPanel", "wait 1.2");
		Assert.Equal(0f, Play.Find("SortPanel").transform.localScale.y);
	}

	[Fact]
	public void Windows_fade_and_close_prefab_windows_come_and_go_and_the_spinner_turns()
	{
		Play.Named();
		Play.Do("call Interface PatternChose", "wait 0.5");
		Assert.Equal(1f, Play.Get<CanvasGroup>("PatternBack").alpha);
		Assert.Equal(1f, Play.Find("PatternWin").transform.localScale.x);
		Play.Do("call Interface PatternClose");
		// The background button is disabled at once on close, before its fade finishes and the
		// object is deactivated.
		Assert.False(Play.Get<Button>("PatternBack").enabled);
		Play.Do("wait 0.5");
		Assert.False(Play.Find("PatternBack").activeInHierarchy);

		// A second InstantObj while the window exists must not create another. The instance is
		// renamed without the "(Clone)" suffix and placed under Canvas.
		Play.Do("call Interface InstantObj Help", "call Interface InstantObj Help");
		Assert.Null(Play.Find("HelpPrefab(Clone)"));
		Assert.Equal("Canvas", Play.Find("HelpWin").transform.parent.name);
		// Removing twice, once through each component, must not fail when the window is already
		// gone.
		Play.Do("call HelpWin RemoveObj HelpWin", "call Interface RemoveObj HelpWin");
		Assert.Null(Play.Find("HelpWin"));

		// After one of the three seconds, the spinner has turned at least 270 degrees in whole
		// 45-degree steps; after the remaining time the preloader is hidden.
		myUtils.PreLoad(3f);
		Play.Do("wait 1");
		Assert.True(Play.Find("PreLoader").activeInHierarchy);
		Assert.True(Play.Find("Spinner").transform.localEulerAngles.z <= -270);
		Assert.Equal(0, Play.Find("Spinner").transform.localEulerAngles.z % 45);
		Play.Do("wait 2.2");
		Assert.False(Play.Find("PreLoader").activeInHierarchy);

		myUtils.Message("Note", "Hello");
		Play.Do("wait 0.5");
		// The message background settles at an alpha between 0.7 and 0.75, and its Colorise
		// component must be removed once the fade is done.
		Assert.InRange(Play.Get<Image>("Message").color.a, 0.7f, 0.75f);
		Assert.Null(Play.Get<Colorise>("Message"));
	}
}
