/*
 * Runs the server program in-process on a free loopback port and points the game's requests at it
 * as a proxy, then checks the leaderboard listing and sorting, progress reset, the like counter
 * and promotions. Tests that call Play.Named without a proxy send requests to a closed port, so
 * the game behaves as if offline. One fixture instance is shared by every test in the class.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;

using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The server stand-in, started on a free loopback port.
public sealed class ServerFixture : IDisposable
{
	/// <summary>
	/// Port 0 makes the system pick a free port, so the real address is only known after start.
	/// </summary>
	readonly WebApplication app = Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
	public readonly string Url;

	public ServerFixture()
	{
		Microsoft.Extensions.Hosting.HostingAbstractionsHostExtensions.Start(app);
		// Reads the bound address that the server reports once it is listening, which includes the
		// chosen port.
		Url = app.Urls.First();
	}

	public void Dispose() { app.StopAsync().Wait(); }
}

public class NetTests : IClassFixture<ServerFixture>
{
	readonly string proxy;
	public NetTests(ServerFixture server) { proxy = server.Url; }

	/// <summary>
	/// Sends a request straight to the server through the game's WWW type and advances the host one
	/// frame before reading the reply.
	/// </summary>
	static string Get(string url)
	{
		var www = new WWW(url);
		Host.Frame();
		return www.text;
	}

	/// <summary>
	/// Returns the texts of the template's clones under NameGroup, in child order, which is the
	/// order of the rows on screen.
	/// </summary>
	static string[] Rows(string template)
	{
		return Play.Find("NameGroup").transform.Cast<Transform>().Where(t => t.name == template + "(Clone)").Select(t => t.GetComponent<Text>().text).ToArray();
	}

	static string Question() { return Play.Find("question").transform.Find("message").GetComponent<Text>().text; }

	[Fact]
	public void The_leaderboard_lists_the_rows_with_the_players_own_highlighted_and_sorts_by_flag()
	{
		Play.Named(proxy);
		PlayerPrefs.SetInt("BestScores", 1000);
		PlayerPrefs.SetInt("try", 2);
		// Adds a rival with the de flag and a higher score through the board's add request, using
		// the private-name format of five digits, name, five digits and a flag suffix.
		Get("http://dreamlo.com/lb/code/add/" + ConvertTo.ToBase64("12345Ann12345'de'and") + "/9999/1/" + ConvertTo.ToBase64("Ann"));
		Play.Do("call Interface OpenWin Leaders", "wait 3");
		Assert.Equal(new[] { "1: Ann", "2: Bob" }, Rows("TextName0").Take(2));
		// The player's own row is marked by a green channel of 1. The selection panel must sit at
		// the same height as that row.
		Transform mine = Play.Find("NameGroup").transform.Cast<Transform>().First(t => t.name == "TextTime0(Clone)" && t.GetComponent<Text>().color.g == 1);
		Assert.Equal("2", mine.GetComponent<Text>().text);
		Assert.Equal(mine.localPosition.y, Play.Find("SelectPanel").transform.localPosition.y);
		Assert.Equal("de", Play.Find("flag(Clone)").GetComponent<Image>().sprite.name);

		// Sorting by flag keeps only rows with the player's own flag, so the de rival drops out
		// and Bob moves to first place.
		Play.Do("call Leaders ChoseSort flag", "wait 3");
		Assert.DoesNotContain("1: Ann", Rows("TextName0"));
		Assert.Contains("1: Bob", Rows("TextName0"));
		LeaderBoardSample board = Play.Get<LeaderBoardSample>("Leaders");
		// After sorting, the parallel lists must still have equal lengths.
		Assert.Equal(board.ListID.Count, board.ListDate.Count);
	}

	[Fact]
	public void The_date_sorts_show_only_rows_of_the_players_day_week_month_and_year()
	{
		Play.Named();
		Play.Do("call Interface OpenWin Leaders");
		LeaderBoardSample board = Play.Get<LeaderBoardSample>("Leaders");
		string me = PlayerPrefs.GetString("NamePrivate");
		// Empties the board through loadOff, fills its parallel lists with Base64 ids and names
		// and a date string per row, then shows the rows under the given sort.
		string[] Sorted(LeaderBoardSample.sorting sort, params (string, string, string)[] rows)
		{
			board.loadOff();
			Host.Frame();
			foreach (var row in rows)
			{
				board.ListID.Add(ConvertTo.ToBase64(row.Item1));
				board.ListNames.Add(ConvertTo.ToBase64(row.Item2));
				board.ListScores.Add("1");
				board.ListSeconds.Add("1");
				board.ListDate.Add(row.Item3);
			}
			board.sort = sort;
			board.ShowLeader(rows.Length);
			return Rows("TextName0");
		}
		// Measured from the player's row, Ann is four days later and Cid five days later, while
		// Eve is a month earlier and Dan a year earlier. The asserts expect day to keep only Bob,
		// week to add Ann, month to add Cid, and year to add Eve but not Dan.
		var all = new[] { (me, "Bob", "12/9/2026 1:00:00 PM"), ("1Ann1'de'and", "Ann", "12/13/2026 1:00:00 PM"), ("2Cid2'us'and", "Cid", "12/14/2026 1:00:00 PM"),
			("3Dan3'us'and", "Dan", "12/9/2025 1:00:00 PM"), ("4Eve4'us'and", "Eve", "11/9/2026 1:00:00 PM") };
		Assert.Equal(new[] { "1: Bob" }, Sorted(LeaderBoardSample.sorting.day, all));
		Assert.Equal(new[] { "1: Bob", "2: Ann" }, Sorted(LeaderBoardSample.sorting.week, all));
		Assert.Equal(new[] { "1: Bob", "2: Ann", "3: Cid" }, Sorted(LeaderBoardSample.sorting.month, all));
		Assert.Equal(new[] { "1: Bob", "2: Ann", "3: Cid", "4: Eve" }, Sorted(LeaderBoardSample.sorting.yer, all));
		// Without the player's own row, the day is today's.
		Assert.Equal(new[] { "1: Ann" }, Sorted(LeaderBoardSample.sorting.day, ("1Ann1'de'and", "Ann", DateTime.Now.ToString()), all[3]));
	}

	[Fact]
	public void Resetting_progress_deletes_the_board_entry_wipes_the_prefs_and_starts_over()
	{
		Play.Named(proxy);
		// Opening the board posts the player's entry, so the listing that follows must contain the
		// encoded private name.
		Play.Do("call Interface OpenWin Leaders", "wait 1", "call Interface CloseWin Leaders");
		string me = ConvertTo.ToBase64(PlayerPrefs.GetString("NamePrivate"));
		Assert.Contains(me, Get("http://dreamlo.com/lb/code/pipe"));
		Play.Do("call Interface ReloadAllSave", "wait 0.5");
		Assert.Equal("Reset all progress?", Question());
		// Confirming the question must delete the entry on the server, clear the stored public
		// name and bring back the name window.
		Play.Do("call Interface MessageBoxButtonOne", "wait 0.5");
		Assert.DoesNotContain(me, Get("http://dreamlo.com/lb/code/pipe"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("NamePublic"));
		Assert.True(Play.Find("EnterName").activeInHierarchy);
	}

	[Fact]
	public void Like_posts_to_the_counter_once_then_the_button_asks_to_rate()
	{
		Play.Named(proxy);
		// The counter shows a number with a trailing plus sign, which is stripped before parsing.
		int count = int.Parse(Play.Text("LikeCount").TrimEnd('+'));
		Play.Do("click LikeButton", "wait 0.5");
		Assert.Equal("Do you like the game?", Question());
		Play.Do("call Interface MessageBoxButtonOne", "wait 0.5");
		Assert.Equal((count + 1) + "+", Play.Text("LikeCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("MyLike"));
		// Once the like is stored, the same button asks to rate the game instead, and confirming
		// logs the rating page.
		Play.Do("click LikeButton", "wait 0.5", "call Interface MessageBoxButtonOne");
		Assert.Contains("OpenAppRatingPage " + Const.pageUrl, Play.Log.ToString());
	}

	[Fact]
	public void With_the_server_down_like_shows_a_dot_and_the_network_error()
	{
		Play.Named();
		// With no server, the counter shows a single dot and the network error message appears.
		Play.Do("call Interface like", "wait 0.5");
		Assert.Equal(".", Play.Text("LikeCount"));
		Assert.Equal("Network error", Play.Find("information").transform.Find("message").GetComponent<Text>().text);
	}

	[Fact]
	public void Promotions_make_a_button_per_promo_with_its_image_that_opens_its_link()
	{
		Play.Named(proxy);
		// The proxy serves two promotions, and each becomes a ButtnShow button whose image is
		// loaded and visible.
		Play.Do("call Interface OpenWin Promotions", "wait 2");
		ButtnShow[] buttons = UnityEngine.Object.FindObjectsOfType(typeof(ButtnShow)).Cast<ButtnShow>().ToArray();
		Assert.Equal(2, buttons.Length);
		Assert.True(buttons[0].working);
		Assert.Equal(192, buttons[0].GetComponent<Image>().sprite.texture.width);
		Assert.Equal(64, buttons[1].GetComponent<Image>().sprite.texture.height);
		Assert.True(buttons[0].GetComponent<Image>().color.a > 0);
		Play.Do("click PromoButton(Clone)");
		Assert.Contains("OpenURL: http://gamestudio.example/games/first", Play.Log.ToString());
		// Closing and reopening the window must rebuild the buttons rather than add a second set.
		Play.Do("call Interface CloseWin Promotions", "call Interface OpenWin Promotions", "wait 2");
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(ButtnShow)).Length);
	}
}
