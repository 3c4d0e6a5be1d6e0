/*
 * Runs a round: it spawns eye prefabs beside this object about speedGen times per second and ends
 * the round when the spawned count reaches SphereLimit plus 10. Two coroutine chains, timer and
 * StartGenerete, each wait, check pausa and Menu, and start their next link. timerRun and
 * generateRun hold the latest link so that Restart and resume can stop it. Awake keeps a base copy
 * of the bonus intervals and scales speed and limit to the screen shape. Starter shortens the
 * intervals from stored upgrade levels and starts both chains. Fail saves the results, resets the
 * counters and explodes the spawned objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine.UI;

public class Generator : MonoBehaviour
{   
	public AudioSourceController m_Sounds;
	public GameObject m_Music;
	public GameObject[] eyes;
	public GameObject[] Bonuses;
	public GameObject[] UIbonus;
	public GameObject FolderSphere;
	public GameObject PanelFail;
	/// <summary>
	/// Spawns per second; each StartGenerete link waits 1/speedGen seconds, so 2 gives 0.5 s.
	/// </summary>
	public float speedGen;
	public float speedGenConstX;
	public float speedGenConstY;
	public float speedGenTik;
	public Text TextCount;
	public Text TextCountKill;
	public  Text TextTime;
	public Button progressBarPanel;
	public int KillCount;
	public int kills;                                 
	public Slider progreessBar;
	public Slider progreessBarScores;
	/// <summary>
	/// Interval, counted in spawn ticks, between spawns of each bonus; TimeX holds the matching
	/// counters and TimeBonusConst the unreduced values.
	/// </summary>
	public int[] TimeBonus;
	public int[] TimeX;
	public int[] TimeBonusConst;
	public bool[] TimeBonusBool;
	public int SphereCount ;
	public int SphereLimit;
	public int AllTik;
	public float SpeedPluse;
	public GameObject Sirena;
	private float widthPanelScores;

	//time
	private int second;
	private int minutes;
	private int AllTime;
	private string times;
	private bool freez;
	// The latest links of the timer and spawn chains, so that resume can end them.
	private IEnumerator timerRun, generateRun;

	public int KillCountBefor ;
	public Global global;
	public DeviceOrientation orientation;

	void Awake()
	{
		orientation = Input.deviceOrientation;
		Debug.Log(0);
		global = GameObject.Find("GLOBAL").GetComponent<Global>();   

		// All three arrays take TimeBonus's length, so Bonuses must have at least that many
		// entries.
		TimeBonusBool = new bool[TimeBonus.Length];
		TimeBonusConst = new int[TimeBonus.Length];
		TimeX = new int[TimeBonus.Length];
		for(int i=0; i<TimeBonus.Length; i++)
		{
			TimeBonusConst[i] = TimeBonus[i];
		}
			
		OrientationCheck();
	}

	void Start()
	{
		m_Sounds.PlayAudio(13);
	}

	public void OrientationCheck()
	{		
		// Each call builds on the current speedGen and SphereLimit, so calling it again scales
		// them again.
		float buf = speedGen;             

		if (Screen.height > Screen.width)
		{                       
			// Portrait, example: 1080x1920 gives a ratio of 1.78, procent 100.4 and p -0.4, so
			// speed drops 0.4% and SphereLimit 50 stays 50, since -0.2 truncates to 0.
			float p = 100 - procent(1.77f, ((float)Screen.height / Screen.width));
			Debug.Log(Screen.height + "/" + Screen.width + "=" + (float)Screen.height / Screen.width);
			float w = speedGen * p / 100;
			float sphereLimit = SphereLimit * p / 100;
			SphereLimit = SphereLimit + (int)sphereLimit;
			buf = speedGen + w;                              
			speedGenConstX = speedGen + w;
			Debug.Log(buf + "||" + SphereLimit);
		} else {
			// Landscape, example: 1920x1080 gives p 100.4, so speed roughly doubles and
			// SphereLimit 50 becomes 50 + 50 = 100.
			float p = procent(1.77f, ((float)Screen.width / Screen.height));
			Debug.Log(Screen.height + "/" + Screen.width + "=" + (float)Screen.height / Screen.width);
			float w = speedGen * p / 100;
			float sphereLimit = SphereLimit * p / 100;
			SphereLimit = SphereLimit + (int) sphereLimit;
			buf = speedGen + w;                                   
			speedGenConstY = speedGen + w;      
			Debug.Log(buf + "||" + SphereLimit);
		}

		speedGen = buf;
		// Const.StartSpeed keeps the scaled speed, which ClearPoint and Restart restore.
		Const.StartSpeed = buf;
	}

	/// <summary>
	/// Expresses y as a percentage of x; procent(1.77, 1.77) is 100.
	/// </summary>
	public static float procent(float x, float y)
	{
		return (y * 100) / x;
	}

	IEnumerator ShowBonus()
	{
		// Plays the UI animation of each upgrade with a stored level above zero, 0.3 s apart, in
		// slots 0 to 5.
		if (PlayerPrefs.GetInt("bomb") > 0)
		{
			UIbonus[0].animation.Play();
			yield return new WaitForSeconds(0.3f);
		}
		if (PlayerPrefs.GetInt("color") > 0)
		{
			UIbonus[1].animation.Play();
			yield return new WaitForSeconds(0.3f);
		}
		if (PlayerPrefs.GetInt("freez") > 0)
		{
			UIbonus[2].animation.Play();
			yield return new WaitForSeconds(0.3f);
		}
		if (PlayerPrefs.GetInt("black") > 0)
		{
			UIbonus[3].animation.Play();
			yield return new WaitForSeconds(0.3f);
		}
		if (PlayerPrefs.GetInt("white") > 0)
		{
			UIbonus[4].animation.Play();
			yield return new WaitForSeconds(0.3f);
		}
		if (PlayerPrefs.GetInt("bomb2") > 0)
		{
			UIbonus[5].animation.Play();
			yield return new WaitForSeconds(0.3f);
		}
	}

	public IEnumerator FreezTime()
	{
		// The freez flag keeps calls from overlapping. Because WaitForSeconds uses scaled time,
		// 2.5 s at timeScale 0.25 lasts 10 real seconds.
		if (freez == false) {
			m_Sounds.PlayAudio(11);
			freez = true;
			Time.timeScale = 0.25f;
			TextCount.text = Say.ShowSay(5);
			TextCount.gameObject.SetActive(true);
			yield return new WaitForSeconds(2.5f);
			TextCount.gameObject.SetActive(false);
			Time.timeScale = 1f;
			freez = false;
		}
	}

	/// <summary>
	/// Resets the counters and the score display without stopping the coroutines or removing
	/// spawned objects; SetScale runs only on eyes that were not spawned.
	/// </summary>
	public void ClearPoint()
	{
		Debug.Log("Clear");
		global = GameObject.Find("GLOBAL").GetComponent<Global>();   
		GameLogic.Menu = false;
		speedGen = Const.StartSpeed;
		second = 0;
		minutes = 0;
		AllTime = 0;
		KillCount = 0;
		SphereCount = 0;
		AllTik = 0;
		kills = 0;
		foreach(eyeLogic obj in FindObjectsOfType(typeof(eyeLogic)))
		{
			if (obj.clon == false && obj != null)
			{
				obj.SetScale();
			}
		}
		KillCountBefor = PlayerPrefs.GetInt("BestScores");
		TextCountKill.text = Cipher.Cip(KillCount) + "/" + Cipher.Cip(KillCountBefor);   
		GameLogic.MouseEnabled = true;   
		global.points = 0; 
		global.pointsCL = 0; 
		global.CountPoints.GetComponent<Text>().text = "0";
	}

	public void Restart()
	{
		Debug.Log("restart");
		global = GameObject.Find("GLOBAL").GetComponent<Global>();   
		GameLogic.Menu = false;
		foreach (Transform child in FolderSphere.transform)
		{
			GameObject.Destroy(child.gameObject);
		}
		speedGen = Const.StartSpeed;
		second = 0;
		minutes = 0;
		AllTime = 0;
		KillCount = 0;
		SphereCount = 0;
		AllTik = 0;
		kills = 0;
		foreach(eyeLogic obj in FindObjectsOfType(typeof(eyeLogic)))
		{
			if (obj.clon == false && obj != null)
			{
				obj.SetScale();
			}
		}
		SpeedPluse = 0.01f;
		for (int i = 0; i<TimeX.Length; i++)
		{
			TimeX[i] = 0 ;
		}
		// Stopping the latest links ends both chains before Starter begins new ones.
		StopCoroutine(timerRun);
		StopCoroutine(generateRun);
		Starter();
		// Starter has already reloaded KillCountBefor, so this text uses the stored best.
		TextCountKill.text = Cipher.Cip(KillCount) + "/" + Cipher.Cip(KillCountBefor);   
		KillCountBefor = PlayerPrefs.GetInt("BestScores");
		GameLogic.MouseEnabled = true;   
		global.points = 0; 
		global.pointsCL = 0; 
		global.CountPoints.GetComponent<Text>().text = "0";
	}

	public void Starter()
	{       
		if (PlayerPrefs.GetInt("bomb") > 0)
		{
			Debug.Log("BOMB");
			// The stored level is a percentage cut: base 40 at level 25 gives k 10 and an interval
			// of 30. A level of 100 or more gives 0 or less, which the counter never equals, so
			// that bonus stops spawning.
			float k = TimeBonusConst[0]* ((float)PlayerPrefs.GetInt("bomb")/100);
			TimeBonus[0] = TimeBonusConst[0] - (int)k;
		}
		if (PlayerPrefs.GetInt("color") > 0)
		{
			float k = TimeBonusConst[1]* ((float)PlayerPrefs.GetInt("color")/100);
			TimeBonus[1] = TimeBonusConst[1] - (int)k;
		}

		if (PlayerPrefs.GetInt("freez") > 0)
		{
			// The keys map to slots bomb 0, color 1, white 2, freez 3, black 4 and bomb2 5.
			float k = TimeBonusConst[3]* ((float)PlayerPrefs.GetInt("freez")/100);
			TimeBonus[3] = TimeBonusConst[3] - (int)k;
		}

		if (PlayerPrefs.GetInt("black") > 0)
		{
			float k = TimeBonusConst[4]* ((float)PlayerPrefs.GetInt("black")/100);
			TimeBonus[4] = TimeBonusConst[4] - (int)k;
		}

		if (PlayerPrefs.GetInt("white") > 0)
		{
			float k = TimeBonusConst[2]* ((float)PlayerPrefs.GetInt("white")/100);
			TimeBonus[2] = TimeBonusConst[2] - (int)k;
		}

		if (PlayerPrefs.GetInt("bomb2") > 0)
		{
			float k = TimeBonusConst[5]* ((float)PlayerPrefs.GetInt("bomb2")/100);
			TimeBonus[5] = TimeBonusConst[5] - (int)k;
		}

		StartCoroutine(generateRun = StartGenerete());
		StartCoroutine(timerRun = timer());
		KillCountBefor = PlayerPrefs.GetInt("BestScores");
		TextCountKill.text = Cipher.Cip(KillCount) + "/" + Cipher.Cip(KillCountBefor);   
		GameLogic.MouseEnabled = true;
		GameLogic.Menu = false;
		StartCoroutine(ShowBonus());
		GameLogic.starterGame = true;
	}

	public void resume()
	{
		Debug.Log("resume");
		// A pause shorter than one wait leaves the old chains running; they end here.
		StopCoroutine(timerRun);
		StopCoroutine(generateRun);
		StartCoroutine(timerRun = timer());
		StartCoroutine(generateRun = StartGenerete());
	}

	//TIMERS
	public IEnumerator timer()
	{
		// A link that finds pausa or Menu set starts no successor, so the chain ends until resume
		// or Restart starts it again.
		yield return new WaitForSeconds(1f);
		if (GameLogic.pausa == false && GameLogic.Menu == false)
		{
			second ++;
			AllTime ++;
			speedGenTik = speedGenTik + SpeedPluse;
			// Speed grows by SpeedPluse each second; example: minutes 3 and second 7 format as
			// "03:07".
			speedGen = speedGen + SpeedPluse;
			string mm = "0";
			string ss = "0";
			if (second == 60) 
			{
				minutes ++;
				second = 0;
			}
			if (minutes < 10)
			{
				mm = "0";
			}else{
				mm = string.Empty;
			}
			if (second < 10)
			{
				ss = "0";
			}else{
				ss = string.Empty;
			}
			times = mm + minutes + ":" + ss + second;
			StartCoroutine(timerRun = timer());
		}
	}  

	public IEnumerator StartGenerete()
	{
		// Turning each LoadPrafs object off and on again runs its OnDisable and OnEnable on every
		// tick.
		foreach(LoadPrafs obj in FindObjectsOfType(typeof(LoadPrafs)))
		{
			obj.gameObject.SetActive(false);
			obj.gameObject.SetActive(true);
		}     


		Vector3 shape = gameObject.transform.position;
		// The prefab is chosen before the wait, so the spawn uses it even if the link waits
		// through a speed change.
		int rand = Random.Range(0, eyes.Length);

		yield return new WaitForSeconds(1f / speedGen);
		if (!freez)
			TextCount.text = "Speed" + speedGen;

		yield return new WaitForEndOfFrame();

		if (GameLogic.pausa == false && GameLogic.Menu == false)
		{
			float wx;
			// Spawns fall within 6 units either side of this object in landscape and within 3 in
			// portrait.
			if (Screen.width > Screen.height)
			{
				wx = 6;
			} else {
				wx = 3;
			}

			GameObject obj2 = Instantiate(eyes[rand], new Vector3(shape.x + Random.Range(-wx, wx), shape.y, shape.z), Quaternion.EulerAngles(0, 0, 0)) as GameObject;
			obj2.name = "eyes" + rand;
			obj2.GetComponent<eyeLogic>().clon = true;

			obj2.transform.parent = FolderSphere.transform;
			AllTik ++;

			// Every 200 ticks the per-second speed increase grows by 0.01.
			if ((AllTik % 200 == 0)&&(AllTik!=0))
			{
				SpeedPluse = SpeedPluse + 0.01f;
			}

			for (int i =0; i<TimeX.Length; i++)
			{
				TimeX[i] ++;
			}

			for (int i =0; i<TimeBonus.Length; i++)
			{
				// When a counter reaches its interval it resets and spawns that bonus. Each bonus
				// also adds to SphereCount and AllTik, so it fills the bar like an eye.
				if (TimeX[i] == TimeBonus[i])
				{
					TimeX[i] = 0;
					GameObject Bonus = Instantiate(Bonuses[i], new Vector3(shape.x + Random.Range(-wx, wx), shape.y, shape.z), Quaternion.EulerAngles(0, 0, 0)) as GameObject;
					if (Bonus.GetComponent<eyeLogic>().bonus == eyeLogic.Bonus.bomb2)
					{
						m_Sounds.PlayAudio(5);
						if (Const.Effects == false)
						{
							Bonus.transform.GetChild(1).particleSystem.enableEmission = false;
						}
					}
					if (Bonus.GetComponent<eyeLogic>().bonus == eyeLogic.Bonus.white)
					{
						m_Sounds.PlayAudio(12);
					}
					if (Bonus.GetComponent<eyeLogic>().bonus == eyeLogic.Bonus.white)
					{
						m_Sounds.PlayAudio(0);
					}
					Bonus.name = "Bonus" + i;

					Bonus.transform.parent = FolderSphere.transform;
					SphereCount++;
					AllTik ++;
					Bonus.GetComponent<eyeLogic>().clon = true;
				}
			}
             
			float CountLife = ((SphereCount * 100)/SphereLimit) * 100 / 100;
			if (KillCountBefor > 0)
			{
				widthPanelScores = ((KillCount * 100) / KillCountBefor) * 100 / 100;
			} else {
				widthPanelScores = 0;
			}
			// The tint fades with the count: 75 spheres give 0.5, coloring the panel (1, 0.5,
			// 0.5).
			float ColorLife = SphereCount / 10f / 15f;
			float color = 1;
			color = color - ColorLife;     

			progreessBar.maxValue = SphereLimit;
			progreessBar.value = SphereCount;
			progreessBarScores.maxValue = KillCountBefor;
			progreessBarScores.value = KillCount;
			float vol;
			// The siren value is how far the bar is past 75% of its maximum: value 90 of 100 gives
			// 0.15 for volume and 1.15 for pitch, when volumeS is 1.
			vol = (progreessBar.value - (progreessBar.maxValue *.75f)) * 100 / progreessBar.maxValue / 100;
			Sirena.audio.volume = vol * Const.volumeS;
			Sirena.audio.pitch = (vol * Const.volumeS) + 1; 
			// The siren loops only above 75% and only while Const.SoundSiren is set; dropping back
			// stops it.
			if (progreessBar.value > progreessBar.maxValue *.75f)
			{
				if (Sirena.audio.isPlaying == false)
				{                         
					Sirena.audio.volume = vol * Const.volumeS;
					Sirena.audio.loop = true;
					if (Const.SoundSiren)
					{
						Sirena.audio.Play();
					}
				}
			} else {
				if (Sirena.audio.isPlaying)
				{
					Sirena.GetComponent<AudioSource>().Stop();
				}
			}  

			// The count rises after the bars are drawn, so the display trails it by one.
			SphereCount++;

			progressBarPanel.GetComponent<Image>().color = new Color(1, color, color, 1);
			// The round runs ten spawns past a full bar; reaching SphereLimit + 10 starts Fail
			// instead of another link.
			if (SphereCount < SphereLimit + 10)
			{
				StartCoroutine(generateRun = StartGenerete());
			} else {
				StartCoroutine(Fail());
			}
		}
		// Runs after every link, including ones skipped by a pause.
		ShowKills();
	}

	public void ShowKills()
	{
		progreessBar.maxValue = SphereLimit;
		progreessBar.value = SphereCount;
		if (progreessBar.value >= progreessBar.maxValue)
		{
			Debug.Log("AAAAAAAA");
			// In Unity's default Slider layout this path leads to the fill image, which turns red
			// once the bar is full.
			progreessBar.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(1, 0, 0, 1);
		} else {
			progreessBar.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);  
		}
		progreessBarScores.maxValue = KillCountBefor;
		progreessBarScores.value = KillCount;
	}

	IEnumerator Fail()
	{

		AdBuddizBinding.ShowAd ();
		Sirena.audio.Stop();
		GameObject.Find("Interface").GetComponent<Interface>().SendMessage("BlurOn");
		GameLogic.MouseEnabled = false;
		// Setting Menu stops the timer chain at its next link; the spawn chain already ended
		// because Fail runs instead of a next link.
		GameLogic.Menu = true;
		PlayerPrefs.SetInt("point", PlayerPrefs.GetInt("point") + global.points);
		global.points = 0; 
		global.pointsCL = 0; 
		global.CountPoints.GetComponent<Text>().text = "0";
		// The old best is read before it is overwritten, so BestScore is set only when this round
		// beats it.
		if (KillCount > PlayerPrefs.GetInt("BestScores"))
		{
			m_Sounds.PlayAudio(8, 0.4f);
			PlayerPrefs.SetInt("BestScores", KillCount);
			GameLogic.BestScore = true;
		} else {
			m_Sounds.PlayAudio(9, 0.4f);
			GameLogic.BestScore = false;
		}
		if (AllTime > PlayerPrefs.GetInt("AllTime"))
		{
			PlayerPrefs.SetString("BestTime", times);
			PlayerPrefs.SetInt("AllTime", AllTime);
			GameLogic.BestTime = true;
		} else {
			GameLogic.BestTime = false;
		}
		PlayerPrefs.SetInt("Scores", KillCount);
		PlayerPrefs.SetInt("try", PlayerPrefs.GetInt("try") + 1);
		// Everything is saved before the 1.1 s wait.
		PlayerPrefs.Save();
		yield return new WaitForSeconds(1.1f);
		StopCoroutine(StartGenerete());  
		PanelFail.SetActive(true);
		PanelFail.GetComponent<ShowFail>().SendMessage("Show");
		GameLogic.BestScoreInt = PlayerPrefs.GetInt("BestScores");
		GameLogic.BestTimeInt = PlayerPrefs.GetInt("AllTime");
		Debug.Log("BestScores:" + GameLogic.BestScoreInt);
		Debug.Log("BestScores:" + GameLogic.BestTimeInt);
		// ClearPoint resets the counters before the clones explode, one physics step apart.
		ClearPoint();

		foreach(eyeLogic obj in FindObjectsOfType(typeof(eyeLogic)))
		{
			if (obj.clon == true)
			{
				if (obj != null)
				{
					obj.Exp();
				}
				yield return new WaitForFixedUpdate();
			}  
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// global.sel must be set when Escape is pressed; it gets OnUp before Interface pauses.
			global.sel.GetComponent<eyeLogic>().SendMessage("OnUp");
			GameObject.Find("Interface").GetComponent<Interface>().SendMessage("pausa");
		}
	}
}
