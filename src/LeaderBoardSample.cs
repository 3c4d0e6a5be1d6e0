/*
 * Shows an online leaderboard in a Unity UI, filtered by the player's flag, platform or a date
 * range. Each frame Update starts LoadBoard, which, while load is false, submits the player's
 * stored score through dl, copies up to 100 high-to-low rows into parallel string lists and passes
 * the row count to ShowLeader. ShowLeader keeps the rows that match the chosen sorting against the
 * player's own row and calls renderBoard for each, which clones template texts and images under
 * NameGroup. ChoseSort clears everything with loadOff, which sets load to true, and Load then
 * starts Connecting, which sets load back to false after a short delay so the next frame fetches
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class LeaderBoardSample : MonoBehaviour
{
    /// <summary>
    /// Update counts down only in running and then switches to enterscore.
    /// </summary>
    private enum gameState
    {
        waiting,
        running,
        enterscore,
        leaderboard
    }

    /// <summary>
    /// Filter applied by ShowLeader; ChoseSort maps the button string "year" to yer.
    /// </summary>
    public enum sorting{
        yer,
        platforms,
        day,
        week,
        month,
        flag
    }


    float timeLeft; 	
    int totalScore = 0;
    public string leaderText;
    public string leaderTextScore;
    public string leaderTextTime;
	public Text BoardText;
	public Text BoardTextScores;
	public Text BoardTextTimes;
	public GameObject Boards;
	public GameObject BoardsScores;
	public GameObject BoardsScoresTimes;
	public GameObject BoardsFlag;
	public GameObject BoardsPlatform;
	public GameObject SelectPanel;
	public bool load;

	public GameObject NameGroup;
	public GameObject PanelGroup;

	/// <summary>
	/// Parallel lists: index i in ListNames, ListScores, ListSeconds, ListID and ListDate describes
	/// the same fetched row; LoadBoard fills them and loadOff empties them, and names and IDs are
	/// Base64 text decoded with ConvertTo.FromBase64.
	/// </summary>
	public List<string> ListNames;
	public List<string> ListScores;
	public List<string> ListSeconds;
	/// <summary>
	/// ListFlag and ListPlatforms get one entry per drawn row from renderBoard, not per fetched
	/// row, so their indexes follow display order.
	/// </summary>
	public List<string> ListFlag;
	public List<string> ListPlatforms;
	public List<string> ListID;
	public List<string> ListDate;

	/// <summary>
	/// Holds every clone renderBoard makes, five per drawn row, so loadOff can destroy them.
	/// </summary>
	public List<GameObject> mewObjects;

	/// <summary>
	/// place is the 1-based rank shown on the next drawn row and posminuse its downward offset;
	/// both count drawn rows only, so ranks restart at 1 within each filter.
	/// </summary>
	private int place;
	private int posminuse;
	private bool starter;

	gameState gs;
	public sorting sort;

	private string myname;

	Sprite[] textures;
	string[] names;
	private Sprite sprite;

	/// <summary>
	/// Undoes a previous draw: destroys the clones, empties all lists, shrinks the panel to zero
	/// height and resets rank and offset; setting load to true keeps LoadBoard from fetching until
	/// Connecting clears it.
	/// </summary>
	public void loadOff(){
		Debug.Log("LOAD OFF");
		for(int i=0;i<mewObjects.Count;i++){	
			Destroy(mewObjects[i]);
		}
		// Removes from the end so each remaining index stays valid while the list shrinks.
		for(int i=mewObjects.Count-1;i>=0;i--){
			mewObjects.Remove(mewObjects[i]);
		}
		ListNames.RemoveRange(0, ListNames.Count);
		ListScores.RemoveRange(0, ListScores.Count);
		ListSeconds.RemoveRange(0, ListSeconds.Count);
		ListFlag.RemoveRange(0, ListFlag.Count);
		ListPlatforms.RemoveRange(0, ListPlatforms.Count);
		ListID.RemoveRange(0, ListID.Count);
		ListDate.RemoveRange(0, ListDate.Count);
		// Height 0 matches posminuse 0; renderBoard adds 52 per drawn row.
		PanelGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(PanelGroup.GetComponent<RectTransform>().sizeDelta.x, 0);

		place = 0;
		posminuse = 0;
		BoardText.text = "";

		BoardTextScores.text = "";
		BoardTextTimes.text = "";

		leaderText = "";
		leaderTextScore = "";
		leaderTextTime = "";
		load = true;
	}


	/// <summary>
	/// Restarts a fetch: Connecting clears load after 0.3 s, and the next Update's LoadBoard then
	/// submits and reads rows again.
	/// </summary>
	public void Load(){
		StartCoroutine(Connecting());
		myUtils.PreLoad(3f);
	}

	void OnEnable(){
		myUtils.PreLoad(3f);
	}
    dreamloLeaderBoard dl;
	dreamloPromoCode pc;

	private float startTime = 3f; // 3 sec
	private string playerName = string.Empty;
	private string code = string.Empty;
	Encoding utf8 = Encoding.UTF8;


	/// <summary>
	/// Sets dl.connect to 0 before clearing load, so the component is reset by the time LoadBoard
	/// uses it on the next frame.
	/// </summary>
	IEnumerator Connecting(){
		yield return new WaitForSeconds(0.3f);
		Debug.Log("CONNECTING...");
		dl.connect = 0;
		load = false;
	}

	/// <summary>
	/// An unknown string leaves sort unchanged but still clears and reloads the board; the 0.2 s
	/// Invoke plus Connecting's 0.3 s wait put the refetch about half a second later.
	/// </summary>
	public void ChoseSort(string sorts){
		switch(sorts){
		case "flag":
			sort = sorting.flag;		
			break;
		case "platforms":
			sort = sorting.platforms;		
			break;
		case "day":
			sort = sorting.day;		
			break;
		case "week":
			sort = sorting.week;		
			break;
		case "month":
			sort = sorting.month;		
			break;
		case "year":
			sort = sorting.yer;		
			break;
		}
		loadOff();
		Invoke("Load",0.2f);
	}

	/// <summary>
	/// count is how many leading rows of the lists to consider and must not exceed their length;
	/// sprite names from Resources/textures are copied into names so renderBoard can find a sprite
	/// by name with Array.IndexOf.
	/// </summary>
	public void ShowLeader(int count){
		myname = PlayerPrefs.GetString("NamePrivate");
		textures = Resources.LoadAll<Sprite> ("textures");
		names = new string[textures.Length];

		for(int i=0; i< names.Length; i++){
		names[i] = textures[i].name;
		}

		sprite = null;

		// IDs decode to apostrophe-separated fields; with RemoveEmptyEntries both "a'b'c" and
		// "a''b'c" split to a, b, c. Field 1 is compared as the flag and field 2 as the platform,
		// so an ID with fewer non-empty fields throws IndexOutOfRangeException.
		string[] delimiters0 = new string[] {"'"};

		string nameMe = PlayerPrefs.GetString("NamePrivate");
		// Stored dates and this default are parsed with Convert.ToDateTime in the current culture,
		// so a stored string that doesn't parse throws FormatException.
		string dateMe = DateTime.Now.ToString();
		// Finds the player's own entry to get the reference date, and setting i to count ends the
		// loop at the first match. Without it among the first count rows, the date filters compare
		// with today.
		for(int i=0; i< count; i++){
			// Compares the decoded ID with the raw private name, the same test renderBoard uses to
			// mark the player's row.
			string myid = ConvertTo.FromBase64(ListID[i]);
			if(myid == nameMe){
				Debug.Log("me");
				dateMe = ListDate[i];
				i = count;
			}
		}
		Debug.Log(dateMe);
		switch(sort){
			// Keeps rows whose flag field equals the player's; nameMe is split as stored, not
			// Base64-decoded.
			case sorting.flag:
				for(int i=0; i< count; i++){
					string name1 = ConvertTo.FromBase64(ListID[i]);
					string FlagName1 = name1.Split(delimiters0, StringSplitOptions.RemoveEmptyEntries)[1];
					string FlagName2 = nameMe.Split(delimiters0, StringSplitOptions.RemoveEmptyEntries)[1];

					if(FlagName1 == FlagName2){
						renderBoard(i);
					}
				}
			break;

			// Same calendar date, ignoring the time of day.
			case sorting.day:
				for(int i=0; i< count; i++){
				Debug.Log(Convert.ToDateTime(ListDate[i]).Day + "|||"+Convert.ToDateTime(dateMe).Day);
					if(Convert.ToDateTime(ListDate[i]).Date == Convert.ToDateTime(dateMe).Date){
						renderBoard(i);
					}
				}
			break;

			// Month alone would merge the same month of different years, so the year is compared
			// too.
			case sorting.month:
				for(int i=0; i< count; i++){
					if(Convert.ToDateTime(ListDate[i]).Month == Convert.ToDateTime(dateMe).Month && Convert.ToDateTime(ListDate[i]).Year == Convert.ToDateTime(dateMe).Year){
						renderBoard(i);
					}
				}
			break;

			case sorting.platforms:
				for(int i=0; i< count; i++){
					string name1 = ConvertTo.FromBase64(ListID[i]);
					string FlagName1 = name1.Split(delimiters0, StringSplitOptions.RemoveEmptyEntries)[2];
					string FlagName2 = nameMe.Split(delimiters0, StringSplitOptions.RemoveEmptyEntries)[2];

					if(FlagName1 == FlagName2){
						renderBoard(i);
					}
				}
			break;

			// Keeps rows whose week-starting Monday equals the player's.
			case sorting.week:
				for(int i=0; i< count; i++){
					if(Week(ListDate[i]) == Week(dateMe)){
						renderBoard(i);
					}
				}
			break;

			case sorting.yer:
				for(int i=0; i< count; i++){
					if(Convert.ToDateTime(ListDate[i]).Year == Convert.ToDateTime(dateMe).Year){
						renderBoard(i);
					}
				}
			break;
		}
	}

	// The Monday that starts the date's week.
	private DateTime Week(string date){
		DateTime day = Convert.ToDateTime(date).Date;
		// DayOfWeek runs from Sunday 0 to Saturday 6, so (d+6)%7 counts days since Monday:
		// Wednesday 3 gives 9%7=2 and steps back two days, while Sunday 0 gives 6 and steps back
		// to the previous Monday.
		return day.AddDays(-(((int)day.DayOfWeek + 6) % 7));
	}

	/// <summary>
	/// Draws fetched row i as the next displayed line, but only when the TextName0 template exists
	/// under NameGroup; the other four templates must then exist too, or gameObject on a null Find
	/// result throws.
	/// </summary>
	private void renderBoard(int i){
			place = place + 1;
			if(NameGroup.transform.Find("TextName0") != null){	
				GameObject LeadText = NameGroup.transform.Find("TextName0").gameObject;
				GameObject ScoreText = NameGroup.transform.Find("TextScore0").gameObject;
				GameObject TimeText = NameGroup.transform.Find("TextTime0").gameObject;

				GameObject FlagIMG = NameGroup.transform.Find("flag").gameObject;
				GameObject PlatformIMG = NameGroup.transform.Find("platforms").gameObject;

				// Clones keep the templates' components; the spawn position is replaced by the
				// localPosition set after reparenting.
				GameObject mew = Instantiate(LeadText, new Vector3(LeadText.transform.position.x, LeadText.transform.position.y + 5f), Quaternion.EulerAngles(0f, 0f, 0f)) as GameObject;
				GameObject mewScore = Instantiate(ScoreText, new Vector3(ScoreText.transform.position.x, ScoreText.transform.position.y + 5f), Quaternion.EulerAngles(0f, 0f, 0f)) as GameObject;
				GameObject mewTime = Instantiate(TimeText, new Vector3(TimeText.transform.position.x, TimeText.transform.position.y + 5f), Quaternion.EulerAngles(0f, 0f, 0f)) as GameObject;

				GameObject mewFlag = Instantiate(FlagIMG, new Vector3(FlagIMG.transform.position.x, FlagIMG.transform.position.y + 5f), Quaternion.EulerAngles(0f, 0f, 0f)) as GameObject;
				GameObject mewPlatform = Instantiate(PlatformIMG, new Vector3(PlatformIMG.transform.position.x, PlatformIMG.transform.position.y + 5f), Quaternion.EulerAngles(0f, 0f, 0f)) as GameObject;

				mew.transform.parent = NameGroup.transform;
				mew.transform.localScale = new Vector3(1f,1f,1f);

				// Trace: the third drawn row has posminuse 100, so it sits 100 units below the
				// template; afterwards posminuse is 150 and the panel is 156 taller than after
				// loadOff.
				mew.transform.localPosition = new Vector3(LeadText.transform.localPosition.x, LeadText.transform.localPosition.y - posminuse);


				mew.GetComponent<Text>().enabled = true;
				string name = ConvertTo.FromBase64(ListNames[i]);
				string centerDirectly = ConvertTo.FromBase64(ListID[i]);
				mew.GetComponent<Text>().text = place+": " + name;


				// The player's row turns white and SelectPanel moves to its y, so with several
				// matches the panel ends on the last one drawn.
				if(myname == centerDirectly){
					mew.GetComponent<Text>().color = new Color32(255,255,255,255);
					SelectPanel.transform.localPosition = new Vector3(SelectPanel.transform.localPosition.x, mew.transform.localPosition.y, SelectPanel.transform.localPosition.z);
				}

				mewScore.transform.parent = NameGroup.transform;
				mewScore.transform.localScale = new Vector3(1f,1f,1f);

				mewScore.transform.localPosition = new Vector3(ScoreText.transform.localPosition.x, ScoreText.transform.localPosition.y- posminuse);
				mewScore.GetComponent<Text>().enabled = true;
				mewScore.GetComponent<Text>().text = ListScores[i];

				if(myname == centerDirectly){
					mewScore.GetComponent<Text>().color = new Color32(255,255,255,255);
				}

				if(myname == centerDirectly){
					mew.GetComponent<Text>().color = new Color32(255,255,255,255);
				}


				mewTime.transform.parent = NameGroup.transform;
				mewTime.transform.localScale = new Vector3(1f,1f,1f);

				mewTime.transform.localPosition = new Vector3(TimeText.transform.localPosition.x, TimeText.transform.localPosition.y - posminuse);
				mewTime.GetComponent<Text>().enabled = true;
				mewTime.GetComponent<Text>().text = ListSeconds[i];

				if(myname == centerDirectly){
					mewTime.GetComponent<Text>().color = new Color32(0,255,0,255);
				}


				mewFlag.transform.parent = NameGroup.transform;
					
				mewFlag.transform.localPosition = new Vector3(FlagIMG.transform.localPosition.x, FlagIMG.transform.localPosition.y - posminuse);
				mewFlag.transform.localScale = new Vector3(1f,1f,1f);
		

				string[] delimiters = new string[] {"'"};
				string FlagName = centerDirectly.Split(delimiters, StringSplitOptions.RemoveEmptyEntries)[1];

				ListFlag.Add(FlagName);

				// IndexOf returns -1 when no sprite has this name and textures[-1] throws, so
				// every flag and platform field needs a sprite with exactly that name.
				sprite = textures[Array.IndexOf(names, FlagName)];

				mewFlag.GetComponent<Image>().sprite = sprite;
				mewFlag.GetComponent<Image>().enabled = true;

					mewPlatform.transform.parent = NameGroup.transform;
					mewPlatform.transform.localPosition = new Vector3(PlatformIMG.transform.localPosition.x, PlatformIMG.transform.localPosition.y - posminuse);
					mewPlatform.transform.localScale = new Vector3(1f,1f,1f);

				string[] delimitersPlatform = new string[] {"'"};
				string PlatformName = centerDirectly.Split(delimitersPlatform, StringSplitOptions.RemoveEmptyEntries)[2];

				ListPlatforms.Add(PlatformName);

				sprite = textures[Array.IndexOf(names, PlatformName)];


				mewPlatform.GetComponent<Image>().sprite = sprite;
				mewPlatform.GetComponent<Image>().enabled = true;
					


				// Rows are spaced 50 apart while the panel grows by 52 each, leaving 2 extra units
				// per row.
				posminuse = posminuse + 50;

				PanelGroup.GetComponent<RectTransform>().sizeDelta = new Vector2(PanelGroup.GetComponent<RectTransform>().sizeDelta.x, PanelGroup.GetComponent<RectTransform>().sizeDelta.y + 52);


				mewObjects.Add(mew);
				mewObjects.Add(mewScore);
				mewObjects.Add(mewTime);
				mewObjects.Add(mewFlag);
				mewObjects.Add(mewPlatform);
			} 
	}



	// Use this for initialization
	void Start()
	{

        // Finds the scene's leaderboard and promo-code components; LoadBoard and Connecting both
        // dereference dl.
        dl = dreamloLeaderBoard.GetSceneDreamloLeaderboard();
		pc = dreamloPromoCode.GetSceneDreamloPromoCode ();
        timeLeft = startTime;		
		gs = gameState.waiting;
		// Replaces the inspector Text references with the components on the assigned GameObjects.
		BoardText = Boards.GetComponent<Text>();
		BoardTextScores = BoardsScores.GetComponent<Text>();
		BoardTextTimes = BoardsScoresTimes.GetComponent<Text>();	

	}

	/// <summary>
	/// Started as a new coroutine every frame while load is false, so the score is submitted again
	/// each frame until rows arrive.
	/// </summary>
	IEnumerator LoadBoard(){
			if (!load) {
				string encodedText = ConvertTo.ToBase64(PlayerPrefs.GetString ("NamePrivate"));
				string encodedTextName = ConvertTo.ToBase64 (PlayerPrefs.GetString ("NamePublic"));
				dl.AddScore (encodedText, Cipher.Cip (PlayerPrefs.GetInt ("BestScores")), PlayerPrefs.GetInt ("try"), encodedTextName);

				// A null list means no data yet; load stays false, so the next frame submits and
				// checks again.
				List<dreamloLeaderBoard.Score> scoreList = dl.ToListHighToLow ();
				if (scoreList == null) {
					Debug.Log ("LOAD...");
				} else {
					// load is set on the first copied row, so coroutines started on later frames
					// return at once while this one yields a frame per row; an empty list leaves
					// load false and ShowLeader(0) draws nothing.
					if (!load) {
						Debug.Log ("LOADING..." + scoreList.Count);
						// With 150 rows fetched, count stops at 100 and ShowLeader considers rows
						// 0 to 99.
						int maxToDisplay = 100;
						int count = 0;
						foreach (dreamloLeaderBoard.Score currentScore in scoreList) {
							count++;
							load = true;			
							ListNames.Add (currentScore.shortText);
							ListScores.Add (currentScore.score.ToString ());
							ListSeconds.Add (currentScore.seconds.ToString ());
							ListID.Add (currentScore.playerName);
							ListDate.Add (currentScore.dateString);
							yield return new WaitForEndOfFrame ();
							if (count >= maxToDisplay) {
								break;
							}
						}
						ShowLeader (count);
						// Waits 2.5 s after drawing before calling PreLoadClose, which pairs with
						// the PreLoad calls in Load and OnEnable.
						yield return new WaitForSeconds (2.5f);
						myUtils.PreLoadClose ();
					}
				}
			}
		}


		void Update()
		{
			// Starts LoadBoard every frame; the load flag decides whether it does anything.
			StartCoroutine (LoadBoard ());

			if(gs == gameState.running)
			{
				// Counts down from startTime (3 s) and clamps at 0, so the equality test below
				// becomes true exactly once the time runs out.
				timeLeft= Mathf.Clamp(timeLeft - Time.deltaTime, 0.0f, startTime);
				if (timeLeft == 0.0f){
					gs = gameState.enterscore;
				}
			}
	}
}
