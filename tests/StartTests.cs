/*
 * Checks the first launch and the naming flow: typed and on-screen keys building the name, the
 * length and filter rules, the Android keyboard path, saving the flag, the main menu and its
 * reopening on the next start, message boxes, and the start scene.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void First_start_shows_the_name_window_with_default_options()
	{
		Play.Start();
		Assert.True(Play.Find("EnterName").activeInHierarchy);
		Assert.False(Play.Find("MainMenu").activeInHierarchy);
		Assert.Equal(0.7f, Const.volumeMusic);
		Assert.Equal(3, Const.QualityLevel);
		Assert.Equal("Enter your name", Play.Text("NameHint"));
	}

	[Fact]
	public void Typed_keys_build_the_name_and_Do_stores_it_and_opens_the_flag_window()
	{
		Play.Start();
		// In typed text, \b is a backspace and \n is ignored. The on-screen "x" key appends a
		// character and "<<" deletes it, so the name ends as Bob.
		Play.Do("type Bobb\\b\\n", "call EnterName MobileButton x", "call EnterName MobileButton <<");
		Assert.Equal("Bob", Play.Text("NameText"));
		Play.Do("type 0123456789abcdef");
		// The name is capped at 12 characters: Bob followed by the first nine typed characters.
		Assert.Equal("Bob012345678", Play.Text("NameText"));
		Play.Do("call EnterName Do FlagWin");
		Assert.Equal("Bob012345678", PlayerPrefs.GetString("NamePublic"));
		// The private name wraps the public name in five digits on each side.
		Assert.Matches(new Regex(@"^\d{5}Bob012345678\d{5}$"), PlayerPrefs.GetString("NamePrivate"));
		Assert.True(Play.Find("FlagWin").activeInHierarchy);
		Assert.False(Play.Find("EnterName").activeInHierarchy);
	}

	[Fact]
	public void A_name_of_fewer_than_three_non_space_characters_is_refused()
	{
		Play.Start();
		// Only two non-space characters are typed, so the name is refused and no window changes.
		Play.Do("type a b ", "call EnterName Do FlagWin");
		Assert.Equal(string.Empty, PlayerPrefs.GetString("NamePublic"));
		Assert.False(Play.Find("FlagWin").activeInHierarchy);
	}

	[Fact]
	public void On_Android_the_keyboard_text_becomes_the_name_through_the_filter()
	{
		Play.Start();
		// On Android, the text of the last opened keyboard is read once it is done, then filtered;
		// the "!" and the space are dropped.
		Host.platform = RuntimePlatform.Android;
		Host.keyboard.text = "Ali!ce Smith";
		Host.keyboard.done = true;
		Play.Do("wait 0.1", "call EnterName Do FlagWin");
		Assert.Equal("AliceSmith", PlayerPrefs.GetString("NamePublic"));
	}

	[Fact]
	public void Choosing_a_flag_and_saving_marks_the_private_name()
	{
		Play.Named();
		Assert.EndsWith("'ru'and", PlayerPrefs.GetString("NamePrivate"));
		Assert.Equal(1, PlayerPrefs.GetInt("flag"));
	}

	[Fact]
	public void Main_menu_shows_flag_platform_name_and_music_and_opens_at_once_next_start()
	{
		Play.Named();
		Assert.Equal("ru", Play.Get<Image>("FlagImage").sprite.name);
		Assert.Equal("and", Play.Get<Image>("PlatformImage").sprite.name);
		// The player name label is prefixed with two spaces.
		Assert.Equal("  Bob", Play.Text("PlayerName"));
		Assert.True(Play.Get<AudioSource>("Music").isPlaying);

		// On a second start with the same prefs, the main menu opens directly and the naming
		// windows are never created.
		Play.Start(Host.PrefsPath);
		Assert.True(Play.Find("MainMenu").activeInHierarchy);
		Assert.Null(Play.Find("EnterName"));
		Assert.Null(Play.Find("FlagWin"));
	}

	[Fact]
	public void Message_windows_fill_grow_and_call_back_the_named_method()
	{
		Play.Named();
		myUtils.Message("Note", "Hello");
		Play.Do("wait 0.5");
		GameObject info = Play.Find("information");
		Assert.Equal("Hello", info.transform.Find("message").GetComponent<Text>().text);
		Assert.Equal("OK", info.transform.Find("one").Find("button").GetComponent<Text>().text);
		Assert.Equal(1f, info.transform.localScale.x);

		// The third argument names the method that the first button calls, so confirming must
		// pause the game and then hide the box.
		myUtils.MessageQuestion("Q", "Pause?", "pausa", "def");
		Play.Do("wait 0.5");
		Assert.Equal("No", Play.Find("question").transform.Find("two").Find("button").GetComponent<Text>().text);
		Play.Do("call Interface MessageBoxButtonOne", "wait 0.5");
		Assert.True(GameLogic.pausa);
		Assert.False(Play.Find("Message").activeInHierarchy);
	}

	[Fact]
	public void The_start_scene_loads_main_and_its_object_survives()
	{
		// The start scene must load the main scene while keeping its own object alive.
		Play.Start();
		Assert.NotNull(GameObject.Find("tesss"));
		Assert.NotNull(GameObject.Find("Interface"));
	}
}
