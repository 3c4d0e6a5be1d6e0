// Replacement for the dreamlo leaderboard add-on, written from its callers: a client of the
// leaderboard web service at http://dreamlo.com/lb/ (the server stand-in answers it here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class dreamloLeaderBoard : MonoBehaviour
{
	public string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
	public string publicCode = "YOUR_DREAMLO_PUBLIC_CODE";
	// 0 lets the next AddScore go out; it is set to 1 while one is under way.
	public int connect;
	string board;

	public struct Score
	{
		public string playerName;
		public int score;
		public int seconds;
		public string shortText;
		public string dateString;
	}

	public static dreamloLeaderBoard GetSceneDreamloLeaderboard()
	{
		return FindObjectsOfType(typeof(dreamloLeaderBoard)).FirstOrDefault() as dreamloLeaderBoard;
	}

	// Adds the score, then fetches the board.
	public void AddScore(string playerName, int totalScore, int totalSeconds, string shortText)
	{
		if (connect != 0) return;
		connect = 1;
		board = null;
		StartCoroutine(AddAndFetch("/add/" + Uri.EscapeDataString(playerName) + "/" + totalScore + "/" + totalSeconds + "/" + Uri.EscapeDataString(shortText)));
	}

	IEnumerator AddAndFetch(string add)
	{
		WWW www = new WWW("http://dreamlo.com/lb/" + privateCode + add);
		yield return www;
		www = new WWW("http://dreamlo.com/lb/" + publicCode + "/pipe");
		yield return www;
		if (www.error == null) board = www.text;
		else Debug.Log("dreamlo: " + www.error);
	}

	// Null until a board has arrived; lines are name|score|seconds|text|date|index.
	public List<Score> ToListHighToLow()
	{
		if (board == null) return null;
		return board.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(line => line.Trim().Split('|')).Where(f => f.Length >= 5)
			.Select(f => new Score { playerName = f[0], score = int.Parse(f[1]), seconds = int.Parse(f[2]), shortText = f[3], dateString = f[4] })
			.OrderByDescending(s => s.score).ToList();
	}
}

public class dreamloPromoCode : MonoBehaviour
{
	public static dreamloPromoCode GetSceneDreamloPromoCode()
	{
		return FindObjectsOfType(typeof(dreamloPromoCode)).FirstOrDefault() as dreamloPromoCode;
	}
}
