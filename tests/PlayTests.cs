/*
 * Plays runs through PlayTests, setting sphere positions directly and sending drag commands, and
 * checks spawning, speed-up, the siren, landscape settings, how chains pop, each bonus, pause,
 * game over, best time and the reset of points. The generator found by Play.Gen holds the run's
 * counters, and these are read directly. Sphere limits are set before PlayGame to control how
 * quickly a run fills up or ends.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
	// A run with every bonus in stock, so that all of them spawn early.
	static void Field(int limit = 100)
	{
		// Stocking 50 of every bonus and setting the limit before PlayGame means the run starts
		// with them in place.
		Play.Named();
		foreach (string bonus in new[] { "bomb", "color", "freez", "black", "white", "bomb2" }) PlayerPrefs.SetInt(bonus, 50);
		Play.Gen.SphereLimit = limit;
		Play.Do("call Interface PlayGame");
	}

	/// <summary>
	/// Ordinary spheres are the ones whose names start with "eyes"; bonus spheres are named Bonus0
	/// to Bonus5.
	/// </summary>
	static GameObject[] Eyes() { return Commands.Spheres().Where(s => s.name.StartsWith("eyes")).ToArray(); }

	[Fact]
	public void Play_spawns_spheres_and_bonuses_at_their_interval_and_speeds_up()
	{
		Play.Named();
		PlayerPrefs.SetInt("bomb", 20);
		Play.Do("call Interface PlayGame");
		// With a bomb stock of 20, the bomb is due after 12 spheres. The last assert checks this:
		// when Bonus0 appears, 12 ordinary spheres exist.
		Assert.Equal(12, Play.Gen.TimeBonus[0]);
		Play.Do("wait 5");
		GameObject[] spheres = Commands.Spheres();
		Assert.InRange(spheres.Length, 4, 6);
		Assert.All(spheres, s => Assert.InRange(s.transform.position.x, -3f, 3f));
		// The progress bar counts the spheres on the field.
		Assert.Equal(spheres.Length, Play.Gen.progreessBar.value);
		Assert.True(Play.Gen.speedGen > Const.StartSpeed);
		// Only bonuses that are in stock animate their UI icon.
		Assert.True(Play.Get<Animation>("UIbomb").isPlaying);
		Assert.False(Play.Get<Animation>("UIcolor").isPlaying);
		Play.Spawned("Bonus0");
		Assert.Equal(12, Eyes().Length);
	}

	[Fact]
	public void The_siren_sounds_past_three_quarters_full_only_with_the_siren_option()
	{
		Play.Named();
		// A limit of 8 makes three quarters of the field equal to 6 spheres, which eight seconds
		// of spawning exceeds.
		Play.Gen.SphereLimit = 8;
		Play.Do("call Interface PlayGame", "wait 8");
		Assert.True(Play.Get<AudioSource>("Sirena").isPlaying);

		Play.Named();
		Play.Gen.SphereLimit = 8;
		Play.Do("set s_sirena false", "call Interface PlayGame", "wait 8");
		Assert.False(Play.Get<AudioSource>("Sirena").isPlaying);
	}

	[Fact]
	public void Landscape_gets_its_own_speed_limit_and_sphere_size()
	{
		Play.Named();
		Assert.Equal(40, Play.Gen.SphereLimit);
		Assert.Equal(0.8f, Play.Find("template_red").transform.localScale.x);
		// A wider-than-tall screen is set and the scene is reloaded, so Input.deviceOrientation
		// reads as landscape.
		Host.SetScreen(1280, 720);
		Host.LoadScene(1);
		Play.Do("wait 0.1");
		Assert.Equal(80, Play.Gen.SphereLimit);
		Assert.InRange(Play.Gen.speedGen, 1.9f, 2.1f);
		Assert.Equal(1f, Play.Find("template_red").transform.localScale.x);
	}

	[Fact]
	public void Three_touching_spheres_of_one_colour_pop_and_score()
	{
		Field();
		// Waiting nine seconds lets enough spheres of one colour spawn for Same(3).
		Play.Do("wait 9");
		GameObject[] three = Play.Row(Play.Same(3));
		Play.Do(Play.Drag(three), "wait 0.1");
		Assert.NotNull(Play.Find("ScoreTextShot(Clone)"));
		Play.Do("wait 2");
		Assert.All(three, s => Assert.True(s == null));
		// Three spheres score 9 here, and the chain of four below scores 16.
		Assert.Equal(9, Play.Gen.KillCount);
		Assert.Equal("9", Play.Text("CountPoints"));
	}

	[Fact]
	public void A_chain_of_two_is_deselected_and_a_chain_of_three_takes_what_touches_any_member()
	{
		Field();
		Play.Do("wait 12");
		GameObject[] two = Play.Row(Play.Same(2));
		// A chain of two must neither pop nor stay selected, and it must score nothing.
		Play.Do(Play.Drag(two), "wait 2");
		Assert.All(two, s => Assert.False(s == null || s.GetComponent<eyeLogic>().sel));
		Assert.Equal(0, Play.Gen.KillCount);

		GameObject[] four = Play.Row(Play.Same(4));
		// The fourth sphere is moved next to the first only, at -0.7, so it touches the chain but
		// not the third sphere it is dragged after.
		four[3].transform.position = new Vector3(-0.7f, 20, 0);
		Play.Do(Play.Drag(four), "wait 2");
		Assert.All(four, s => Assert.True(s == null));
		Assert.Equal(16, Play.Gen.KillCount);
	}

	[Fact]
	public void The_colour_bonus_joins_spheres_of_any_colour()
	{
		Field();
		Play.Spawned("Bonus1");
		// The first spheres of two differently named groups are taken, so the colour bonus between
		// them joins two colours.
		GameObject[] two = Eyes().GroupBy(s => s.name).Take(2).Select(g => g.First()).ToArray();
		GameObject[] chain = Play.Row(two[0], Play.Sphere("Bonus1"), two[1]);
		Play.Do(Play.Drag(chain), "wait 2");
		Assert.All(chain, s => Assert.True(s == null));
	}

	[Fact]
	public void The_bomb_grows_and_pops_what_it_touches_then_itself()
	{
		Field();
		GameObject[] row = Play.Row(Play.Spawned("Bonus0"), Eyes()[0], Eyes()[1]);
		// The bomb is dragged alone. After 0.9 s its neighbour's collider is already off as it
		// pops, and after 1.9 s all three are gone.
		Play.Do(Play.Drag(row[0]), "wait 0.9");
		Assert.False(row[1].GetComponent<CircleCollider2D>().enabled);
		Play.Do("wait 1");
		Assert.All(row, s => Assert.True(s == null));
		Assert.Equal(20, Play.Gen.KillCount);
	}

	[Fact]
	public void The_black_hole_pops_what_it_touches_and_itself_after_three_seconds()
	{
		Field();
		GameObject[] row = Play.Row(Play.Spawned("Bonus4"), Eyes()[0], Eyes()[1]);
		// Only the touching neighbour goes within the first second. The sphere at 1.4 is out of
		// reach, and the hole itself disappears after three more seconds.
		Play.Do(Play.Drag(row[0]), "wait 1");
		Assert.True(row[1] == null);
		Assert.False(row[0] == null || row[2] == null);
		Play.Do("wait 3");
		Assert.True(row[0] == null);
	}

	[Fact]
	public void The_white_bonus_pops_every_sphere_of_the_next_entered_colour()
	{
		Field();
		GameObject white = Play.Spawned("Bonus2");
		GameObject entered = Eyes()[0];
		// Dragging the white bonus into an ordinary sphere removes the bonus and spheres of that
		// entered name, while other ordinary spheres stay.
		Play.Do(Play.Drag(white, entered), "wait 2");
		Assert.True(white == null);
		Assert.DoesNotContain(Commands.Spheres(), s => s.GetComponent<eyeLogic>().color == eyeLogic.clr.red && s.name == entered.name);
		Assert.Contains(Commands.Spheres(), s => s.name.StartsWith("eyes"));
	}

	[Fact]
	public void The_freeze_bonus_slows_time_to_a_quarter_for_two_and_a_half_seconds()
	{
		Field();
		Play.Spawned("Bonus1");
		// The freeze bonus is joined to an ordinary sphere through the colour bonus, so the chain
		// is long enough to pop.
		GameObject[] chain = Play.Row(Play.Spawned("Bonus3"), Play.Sphere("Bonus1"), Eyes()[0]);
		Play.Do(Play.Drag(chain));
		Assert.Equal(0.25f, Time.timeScale);
		Assert.Equal("Freeze!", Play.Text("TextCount"));
		// The 2.5 s effect at a time scale of 0.25 lasts 10 s of waiting, so a 10.5 s wait
		// outlasts it.
		Play.Do("wait 10.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Play.Find("TextCount").activeInHierarchy);
	}

	[Fact]
	public void The_second_bomb_is_flung_pops_what_it_touches_and_explodes()
	{
		Field();
		GameObject[] row = Play.Row(Play.Spawned("Bonus5"), Eyes()[0], Eyes()[1]);
		Play.Do(Play.Drag(row[0]), "wait 0.5");
		Assert.True(row[1] == null);
		// The second bomb is thrown upward at a speed of 20 after popping its neighbour, then
		// explodes.
		Assert.Equal(20, row[0].GetComponent<Rigidbody2D>().velocity.y);
		Play.Do("wait 1.5");
		Assert.True(row[0] == null);
	}

	[Fact]
	public void Pause_stops_spawning_and_resume_starts_it_again()
	{
		Play.Named();
		Play.Do("call Interface PlayGame", "wait 3");
		int count = Commands.Spheres().Length;
		Play.Do("call Interface pausa", "wait 3");
		Assert.Equal(count, Commands.Spheres().Length);
		Assert.Equal("Best: 0", Play.Text("RecordScores"));
		// Play restarts only when both the Interface and the generator are resumed.
		Play.Do("call Interface resume", "call generator resume", "wait 3");
		Assert.True(Commands.Spheres().Length > count);
		float speed = Play.Gen.speedGen;
		Play.Do("call Interface pausa", "call Interface resume", "call generator resume", "wait 5");
		// Over the five-second wait the speed must grow by about five SpeedPluse steps.
		Assert.InRange(Play.Gen.speedGen - speed, 4.5f * Play.Gen.SpeedPluse, 5.5f * Play.Gen.SpeedPluse);

		// With the pause panel closed, a drag followed by Escape must pause again and reopen the
		// panel.
		Play.Do("call Interface CloseWin PanelPausa", "drag 0", "key escape");
		Assert.True(GameLogic.pausa);
		Assert.True(Play.Find("PanelPausa").activeInHierarchy);
	}

	[Fact]
	public void Game_over_keeps_the_score_shows_the_fail_panel_and_play_restarts()
	{
		Play.Named();
		PlayerPrefs.SetInt("point", 100);
		Play.Gen.SphereLimit = 5;
		Play.Do("call Interface PlayGame", "wait 9");
		// A limit of 5 is already exceeded, so after the pop of three the run ends within the
		// wait.
		Play.Do(Play.Drag(Play.Row(Play.Same(3))), "wait 20");
		Assert.Contains("AdBuddiz stand-in: ShowAd", Play.Log.ToString());
		// The pop of three adds 3 to the 100 stored points and 9 to the best score, while the fail
		// panel shows 27. The ClearPoint label below shows 60 for a stored best of 20.
		Assert.Equal(103, PlayerPrefs.GetInt("point"));
		Assert.Equal(9, PlayerPrefs.GetInt("BestScores"));
		Assert.Equal(1, PlayerPrefs.GetInt("try"));
		Assert.Equal("New record! Score: 27", Play.Text("failScore"));
		Assert.Empty(Commands.Spheres());
		PlayerPrefs.SetInt("BestScores", 20);
		Play.Do("call generator ClearPoint");
		Assert.Equal("0/60", Play.Text("TextCountKill"));

		Play.Do("call Interface PlayGame", "wait 3");
		Assert.NotEmpty(Commands.Spheres());
	}

	[Fact]
	public void A_run_past_a_minute_shows_its_time_as_minutes_and_seconds()
	{
		Play.Named();
		// A limit of 300 keeps the run going past a minute; lowering the limit to 1 then ends it.
		Play.Gen.SphereLimit = 300;
		Play.Do("call Interface PlayGame", "wait 60.1");
		Play.Gen.SphereLimit = 1;
		Play.Do("wait 1");
		Assert.Equal("01:00", PlayerPrefs.GetString("BestTime"));
	}

	[Fact]
	public void Only_a_longer_run_replaces_the_best_time()
	{
		Play.Named();
		Play.Gen.SphereLimit = 5;
		Play.Do("call Interface PlayGame", "wait 20");
		string best = PlayerPrefs.GetString("BestTime");
		// The seconds part of the stored time, after the "MM:" prefix, must equal the stored
		// AllTime.
		Assert.Equal(int.Parse(best.Substring(3)), PlayerPrefs.GetInt("AllTime"));
		Play.Gen.SphereLimit = 1;
		// A limit of 1 ends the second run sooner, so it must not set BestTime or replace the
		// stored time.
		Play.Do("call Interface PlayGame", "wait 20");
		Assert.False(GameLogic.BestTime);
		Assert.Equal(best, PlayerPrefs.GetString("BestTime"));
	}

	[Fact]
	public void Playing_again_starts_the_shown_points_from_zero()
	{
		Field();
		Play.Do("wait 9");
		Play.Do(Play.Drag(Play.Row(Play.Same(3))), "wait 2");
		Assert.Equal("9", Play.Text("CountPoints"));
		// A second run must show only its own 9 points rather than 18.
		Play.Do("call Interface PlayGame", "wait 9");
		Play.Do(Play.Drag(Play.Row(Play.Same(3))), "wait 2");
		Assert.Equal("9", Play.Text("CountPoints"));
	}
}
