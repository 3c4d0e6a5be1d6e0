/*
 * Drives the game's menus and options screen. Slider and toggle handlers copy widget values into
 * the static Const settings and AudioManager volumes. save_settings writes those statics to
 * PlayerPrefs, and opt_load, called from Start, reads the same keys back into Const and the
 * widgets once FirstLoad is 1. The menu and sort-button fans are coroutines guarded by three-state
 * enums, so a click while a fan animates is ignored. Dialogs go through myUtils with callbacks
 * given as method-name strings such as "DellAll", "rated" and "def", and pause, resume and play
 * change GameLogic statics only while GameLogic.MouseEnabled is true.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Xml;				// Подключаем xml для использования

//main
public class Interface : MonoBehaviour
{
	public GameObject PanelPausa;
	public GameObject MainMenu;
	public GameObject GamePlayMenu;
	public GameObject PreLoader;
	public GameObject Message;

	/// <summary>
	/// Main-menu buttons, opened first to last and closed last to first by mmButt.
	/// </summary>
	public GameObject[] mmButtons;
	public GameObject[] SortButtons;
	/// <summary>
	/// Toggles indexed by quality level, so element n must be the toggle for QualitySettings level
	/// n.
	/// </summary>
	public GameObject[] QualityLevel;

	public GameObject ParentInterface;
	public GameObject PatternWin;
	public GameObject CameraGP;
	public GameObject s_scaleFactor;
	public GameObject s_volSounds;
	public GameObject s_volMusic;
	public GameObject s_sirena;
	public GameObject s_collision;
	public GameObject s_sellect;
	public GameObject s_effects;
	public GameObject s_scaleFactorObject;
	public AudioSourceController AudioUI;

    public GameObject Music;

	/// <summary>
	/// off and on are the resting states of the main-menu fan, and anim marks a fan in motion,
	/// which matches no case in mmButt.
	/// </summary>
	public boptions opt=boptions.off;
	public Blur SetBlur;
	private bool buttoff;

	private enum opensort
	{
		close,open,anim
	}
	/// <summary>
	/// Same three-state guard for the sort panel used by SortButton.
	/// </summary>
	private opensort pnSort=opensort.close;

	public enum boptions
	{
		off,
		on,
		anim
	}

	public enum Blur
	{
		off,
		on,
		def
	}

	/// <summary>
	/// Loads saved settings before rescaling the spheres, so SetScale runs after Const.ScaleFactor
	/// holds the stored value.
	/// </summary>
	void Start ()
	{
		GameLogic.MouseEnabled=true;
		opt_load();
		scaleSpheres();
	}

	//play sound efect with number
	public void PlaySoundUI(int num = 0)
	{
		AudioUI.PlayAudio(num);
	}

	public void opt_scaleFactor() //устанавливаем градуированность сфер
	{
		// One slider value scales all three axes, so 1.5 gives (1.5, 1.5, 1.5) and the preview
		// keeps its proportions.
		s_scaleFactorObject.transform.localScale = new Vector3(s_scaleFactor.GetComponent<UnityEngine.UI.Slider>().value, s_scaleFactor.GetComponent<UnityEngine.UI.Slider>().value, s_scaleFactor.GetComponent<UnityEngine.UI.Slider>().value);
		Const.ScaleFactor = s_scaleFactor.GetComponent<UnityEngine.UI.Slider>().value;
	}
	
	public void vol_sounds() //регулировка громкости звука
	{
		AudioManager.instance.SFX_VOLUME=s_volSounds.GetComponent<UnityEngine.UI.Slider>().value;
		Const.volumeFx = s_volSounds.GetComponent<UnityEngine.UI.Slider>().value;
	}
	
	/// <summary>
	/// Every LoadText in the scene redraws after the key changes, so visible labels switch language
	/// at once.
	/// </summary>
	public void ChoseLanguage(string lang) //установка языка
	{
		PlayerPrefs.SetString("language",lang);
		foreach (LoadText Li in FindObjectsOfType(typeof(LoadText)))
		{
			Li.ShowText();
		}
	}

	public void ChoseFlag(string flag) //выбор флага
	{
		GameLogic.flag = flag;
	}

	public void Quality(int x)
	{
		// Passing true also applies the expensive changes, such as anti-aliasing, immediately.
		QualitySettings.SetQualityLevel(x, true);
		Const.QualityLevel = x;

	}

	public void vol_music() //регулировка громкости музыки
	{
		AudioManager.instance.MUSIC_VOLUME=s_volMusic.GetComponent<UnityEngine.UI.Slider>().value;
		Const.volumeMusic = s_volMusic.GetComponent<UnityEngine.UI.Slider>().value;
	}

	public void opt_effects() //регулировка эффектов
	{
		Const.Effects = s_effects.GetComponent<UnityEngine.UI.Toggle>().isOn;
	}

	public void opt_siren() //сирена
	{
		Const.SoundSiren = s_sirena.GetComponent<UnityEngine.UI.Toggle>().isOn;
	}

	public void opt_collision() //столкновение сфер
	{
		Const.SoundCollision = s_collision.GetComponent<UnityEngine.UI.Toggle>().isOn;
	}

	public void opt_sellect() //выделение сфер
	{
		Const.SoundSelect = s_sellect.GetComponent<UnityEngine.UI.Toggle>().isOn;
	}

	/// <summary>
	/// Uses the same keys that save_settings writes. Without FirstLoad set to 1, Const and the
	/// widgets keep their current values.
	/// </summary>
	public void opt_load()
	{
		if (PlayerPrefs.GetInt("FirstLoad")==1)
		{
			Const.volumeFx = PlayerPrefs.GetFloat("s_volSounds");
			Const.volumeMusic = PlayerPrefs.GetFloat("s_volMusic");
			Const.ScaleFactor = PlayerPrefs.GetFloat("s_scaleFactor");
			Const.SoundSiren = PlayerPrefsX.GetBool("s_sirena");
			Const.SoundCollision = PlayerPrefsX.GetBool("s_collision");
			Const.SoundSelect = PlayerPrefsX.GetBool("s_sellect");
			Const.Effects = PlayerPrefsX.GetBool("s_effects");
			Const.QualityLevel = PlayerPrefs.GetInt("s_quality");

			s_volSounds.GetComponent<UnityEngine.UI.Slider>().value = Const.volumeFx;
			s_volMusic.GetComponent<UnityEngine.UI.Slider>().value = Const.volumeMusic;
			s_scaleFactor.GetComponent<UnityEngine.UI.Slider>().value= Const.ScaleFactor;
			s_sirena.GetComponent<UnityEngine.UI.Toggle>().isOn = Const.SoundSiren;
			s_collision.GetComponent<UnityEngine.UI.Toggle>().isOn = Const.SoundCollision;
			s_sellect.GetComponent<UnityEngine.UI.Toggle>().isOn = Const.SoundSelect;
			s_effects.GetComponent<UnityEngine.UI.Toggle>().isOn = Const.Effects;

			// The saved level indexes QualityLevel directly, so it must lie within the array.
			QualityLevel[Const.QualityLevel].GetComponent<UnityEngine.UI.Toggle>().isOn = true;

			Quality(Const.QualityLevel);
			Debug.Log(Const.QualityLevel);
		}
	}

	private void scaleSpheres()
	{
		// Objects flagged as clon are skipped, so only the original spheres are rescaled.
		foreach (eyeLogic Li in FindObjectsOfType(typeof(eyeLogic)))
		{
			if (!Li.clon && Li!=null)
			{
				Li.SetScale();
			}
		}
	}

	private IEnumerator BlurOn() //анимация вкл
	{
		yield return null;
	}
	
	private IEnumerator BlurOff() //анимация выкл
	{
		yield return null;
	}

	public void openOptions(GameObject obj) //открыть окно настроек
	{
		// Adds a CanvasGroup when it is missing, because the fade works on group alpha.
		if (obj.GetComponent<CanvasGroup>()==null)
		{
		obj.AddComponent<CanvasGroup>();
		}
		// Alpha starts at 0 before activation, so the window never shows one fully opaque frame
		// before fading to 1 over 0.4 s.
		obj.GetComponent<CanvasGroup>().alpha=0;
		obj.SetActive(true);
		myUtils.AlphaGroup(obj,1.0f,0.4f);
	}

	public void save_settings() //сохранение настроек
	{
		PlayerPrefs.SetFloat("s_volSounds",Const.volumeFx);
		PlayerPrefs.SetFloat("s_volMusic",Const.volumeMusic);
		PlayerPrefs.SetFloat("s_scaleFactor",Const.ScaleFactor);
		PlayerPrefsX.SetBool("s_sirena",Const.SoundSiren);
		PlayerPrefsX.SetBool("s_collision",Const.SoundCollision);
		PlayerPrefsX.SetBool("s_sellect",Const.SoundSelect);
		PlayerPrefsX.SetBool("s_effects",Const.Effects);
		PlayerPrefs.SetInt("s_quality",Const.QualityLevel);
	}
	
	/// <summary>
	/// The fade-out takes 0.15 s and deactivation waits 0.3 s, so the window disappears only after
	/// it is invisible.
	/// </summary>
	public void closeOptions(GameObject obj) //закрыть окно настроек
	{
		StartCoroutine(CloseWinPerSeconds(obj,0.3f));
		myUtils.AlphaGroup(obj,0.0f,0.15f);
	}

	void go() //переход в следующий уровень
	{
		myUtils.Message(Say.ShowSay(14),Say.ShowSay(18),"pausa");
	}

	public void ShowSortButton(GameObject panel) //показать кнопки сортировок
	{
		StartCoroutine(SortButton(panel));
	}

	/// <summary>
	/// Opening scales the panel up and collapses every button at once, then grows them one by one
	/// 0.05 s apart. Closing shrinks them in reverse order. With 4 buttons the fan ends after 4 ×
	/// 0.05 + 0.2 = 0.4 s, and only then does the state leave anim.
	/// </summary>
	private IEnumerator SortButton(GameObject panel)
	{
        switch (pnSort)
        {
            case opensort.close:
				pnSort = opensort.anim;
				AudioMixer.Play("UIOpen");
                iTween.ScaleTo(panel, iTween.Hash("y", 1.0f, "time", 0.6f));
                for (int x = 0; x < SortButtons.Length; x++)
                {
                    // A zero time snaps each button to zero size before the staggered growth, so
                    // the buttons always grow from nothing.
                    iTween.ScaleTo(SortButtons[x], iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0f));
                }
                for (int x = 0; x < SortButtons.Length; x++)
                {
                    iTween.ScaleTo(SortButtons[x], iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.2f));
                    yield return new WaitForSeconds(0.05f);
                }

                yield return new WaitForSeconds(0.2f);
                pnSort = opensort.open;
                break;
            
			case opensort.open:
				AudioMixer.Play("UIclose");
                pnSort = opensort.anim;
                iTween.ScaleTo(panel, iTween.Hash("y", 0.0f, "time", 1.0f, "delay", 0.1f));
                for (int x = SortButtons.Length - 1; x >= 0; x--)
                {
                    iTween.ScaleTo(SortButtons[x], iTween.Hash("scale", new Vector3(0, 0, 1), "time", 0.2f));
                    yield return new WaitForSeconds(0.05f);
                }

                yield return new WaitForSeconds(0.2f);
                pnSort = opensort.close;
                break;
            
        }
	}

	/// <summary>
	/// Loads prefabs/name from Resources and keeps only its first child, placed under
	/// ParentInterface with unit scale, zero size delta and zero local position. The wrapper is
	/// destroyed after the child is moved out, so the child survives.
	/// </summary>
	public void InstantObj(string name)
	{
		GameObject rest = Instantiate(Resources.Load("prefabs/" + name)) as GameObject;
		rest.transform.parent = ParentInterface.transform;
		rest.GetComponent<Canvas>().worldCamera = Camera.main;
		GameObject mr = rest.transform.GetChild(0).gameObject;

		mr.transform.parent = ParentInterface.transform;
		mr.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		mr.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 0f);
		mr.transform.localPosition = new Vector3(0, 0, 0);
		Destroy(rest);
	}

	public void RemoveObj (GameObject obj)
	{
		Destroy(obj);
	}

	/// <summary>
	/// Works like SortButton. Opening plays sound 2 and eases each button out to full size, and
	/// closing plays sound 1 and eases them in to zero, last first.
	/// </summary>
	public IEnumerator mmButt()
	{
		switch (opt)
		{
		case boptions.off:
			AudioUI.PlayAudio(2,0.5f);
			opt=boptions.anim;
			for(int x=0;x<mmButtons.Length;x++)
			{
				iTween.ScaleTo(mmButtons[x], iTween.Hash("scale", new Vector3(1,1,1),"time",0.3f,"easetype",iTween.EaseType.easeOutBack));
				yield return new WaitForSeconds(0.05f);
			}
			
			yield return new WaitForSeconds(0.2f);
			opt=boptions.on;
			break;
		case boptions.on:
			AudioUI.PlayAudio(1,0.5f);
			opt=boptions.anim;
			for(int x=mmButtons.Length-1;x>=0;x--)
			{
				iTween.ScaleTo(mmButtons[x], iTween.Hash("scale", new Vector3(0,0,0),"time",0.3f,"easetype",iTween.EaseType.easeInBack));
				yield return new WaitForSeconds(0.05f);
			}
			
			yield return new WaitForSeconds(0.2f);
			opt=boptions.off;
			break;
		}
	}

	public void ReloadAllSave()
	{
		// The dialog calls DellAll on confirm and def on the second button.
		myUtils.MessageQuestion(Say.ShowSay(14),Say.ShowSay(35),"DellAll","def");
	}

	public IEnumerator delProgress(string name)
	{
		// The stored name is sent Base64-encoded as part of the request path.
		Debug.Log(ConvertTo.ToBase64(name));
		var rep = new WWW ("http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_CODE/delete/" + ConvertTo.ToBase64(name) + "");
		yield return rep;
		Debug.Log(rep.url);
	}

	public void DellAll()
	{
		// The coroutine starts before DeleteAll, so it still reads the NamePrivate key before the
		// key is erased. The main scene is then reloaded.
		StartCoroutine(delProgress(PlayerPrefs.GetString("NamePrivate")));
		PlayerPrefs.DeleteAll();
		Application.LoadLevel("main");
	}

	public void SavePrefsFlag()
	{
		PlayerPrefs.SetInt("flag",1);
		// Appends the flag between quotes plus "and". For example, "abc" with flag "fr" becomes
		// "abc'fr'and", which splits on the quote into ["abc", "fr", "and"], so index 1 is the
		// flag.
		PlayerPrefs.SetString("NamePrivate",PlayerPrefs.GetString("NamePrivate")+"'"+GameLogic.flag+"'and");
		string [] Sv = {"'"};
		Debug.Log(PlayerPrefs.GetString("NamePrivate"));
		Debug.Log(PlayerPrefs.GetString("NamePrivate").Split(Sv,StringSplitOptions.RemoveEmptyEntries)[1]);
		Debug.Log(PlayerPrefs.GetString("NamePrivate").Split(Sv,StringSplitOptions.RemoveEmptyEntries)[2]);

	}

	public void def()
	{
		Debug.Log("Ok click");
	}

	public void LessMoney()
	{
		Debug.Log("malo deneg");
	}

	public void like()
	{
		GameObject.Find("LikeButton").GetComponent<LoaderTextServer>().GoLike();
	}
	
	public void rate()
	{

		// Rating dialog with custom button labels, whose confirm calls rated.
		myUtils.MessageQuestion(Say.ShowSay(31),Say.ShowSay(32),"rated","def",Say.ShowSay(33),Say.ShowSay(17));
	}
	public void rated()
	{

		AndroidNativeUtility.OpenAppRatingPage(Const.pageUrl);
		Debug.Log("rated");
	}
	/// <summary>
	/// The three MessageBoxButton methods pass message-box clicks on to myUtils.
	/// </summary>
	public void MessageBoxButtonOne()
	{
		myUtils.ButtonOne();
	}
	
	public void MessageBoxButtonTwo()
	{
		myUtils.ButtonTwo();
	}
	
	public void MessageBoxButtonThree()
	{
		myUtils.ButtonThree();
	}
	
	public void pausa()
	{
		// Opens the pause panel and refreshes its RecordScores label from PlayerPrefs through
		// LoadText.ShowText.
		if (GameLogic.MouseEnabled)
		{Debug.Log("pausa true");
		GameLogic.pausa=true;
		PanelPausa.SetActive(true);

		//чтение из префсов
		PanelPausa.transform.Find("RecordScores").gameObject.GetComponent<LoadText>().SendMessage("ShowText");
		}
	}
	
	/// <summary>
	/// Activates and fades in the parent, scales the window up, and enables the parent Button,
	/// which lets a click on the backdrop reach PatternClose.
	/// </summary>
	public void PatternChose() //выбор паттерна в режиме галлерея
	{
		PatternWin.transform.parent.gameObject.SetActive(true);
		myUtils.AlphaGroup(PatternWin.transform.parent.gameObject,1.0f,0.3f);
		iTween.ScaleTo(PatternWin, iTween.Hash("scale", new Vector3(1, 1,1), "time",0.3f));
		
		PatternWin.transform.parent.gameObject.GetComponent<UnityEngine.UI.Button>().enabled=true;
	}

	
	/// <summary>
	/// Disables the backdrop button first, then fades and shrinks. Deactivation after 0.3 s
	/// outlasts both the 0.2 s fade and the 0.25 s scale.
	/// </summary>
	public void PatternClose()
	{
		PatternWin.transform.parent.gameObject.GetComponent<UnityEngine.UI.Button>().enabled=false;
		myUtils.AlphaGroup(PatternWin.transform.parent.gameObject,0.0f,0.2f);
		iTween.ScaleTo(PatternWin, iTween.Hash("scale", new Vector3(0, 0, 0), "time",0.25f));
		StartCoroutine(CloseWinPerSeconds(PatternWin.transform.parent.gameObject,0.3f));
	}
	
	public void resume()
	{
		if (GameLogic.MouseEnabled)
		{
				GameLogic.pausa = false;
				GameLogic.Menu = false;
		}
	}
	
	/// <summary>
	/// A game that has already started is restarted and unpaused; otherwise the generator receives
	/// Starter.
	/// </summary>
	public void PlayGame()
	{
		if (GameLogic.MouseEnabled)
		{
			if (GameLogic.starterGame)
			{
			Debug.Log("Restart");
			GameObject.Find("generator").GetComponent<Generator>().SendMessage("Restart");
				resume();
			}
			else
			{
			Debug.Log("Start");
			GameObject.Find("generator").GetComponent<Generator>().SendMessage("Starter");
			}
		}
	}
	
	public void CloseWin(GameObject win)
	{
		win.SetActive(false);
	}
	
	public void OpenWin(GameObject win)
	{
		win.SetActive(true);
	}

	/// <summary>
	/// Shows the window and hides it again after second seconds.
	/// </summary>
	public void OpenWin(GameObject win,float second)
	{
		win.SetActive(true);
		StartCoroutine(CloseWinPerSeconds(win,second));
	}

	public IEnumerator CloseMessageBox()
	{
		// The extra 0.03 s lets the message box's own open time finish before the box is hidden.
		yield return new WaitForSeconds(Const.TimeOpenMessageBox+0.03f);
		CloseWin(Message);
	}
	
	public IEnumerator CloseWinPerSecond(GameObject win)
	{
		yield return new WaitForSeconds(0.2f);
		CloseWin(win);
	}
	
	public IEnumerator CloseWinPerSeconds(GameObject win, float second)
	{
		Debug.Log("close win after "+second+" second");
		yield return new WaitForSeconds(second);
		CloseWin(win);
	}
}
