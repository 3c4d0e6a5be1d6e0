/*
 * Static helpers that drive message windows and a preloader on the object named "Interface", and
 * every method does nothing when that object is absent. Windows open by growing from zero scale
 * with iTween while the backdrop Image fades in through Colorise and the window fades in through
 * AlphaGroup. The win and SendMessage fields carry state from an open call to the later button
 * call, so ButtonOne and ButtonTwo act on whichever window was opened last.
 */
using UnityEngine;
using UnityEngine.UI;

public class myUtils : MonoBehaviour
{
	/// <summary>
	/// Method name that ButtonOne sends to Interface; the Message and MessageQuestion calls set it.
	/// </summary>
	public static string SendMessageOne;
	/// <summary>
	/// Method name that ButtonTwo sends; only MessageQuestion sets it.
	/// </summary>
	public static string SendMessageTwo;
	public static string SendMessageThree;
	/// <summary>
	/// While true, the three Button methods do nothing; each open call resets it to false.
	/// </summary>
	public static bool ButtonsDisabled;

	/// <summary>
	/// The window opened most recently; ButtonOne and ButtonTwo shrink and fade this object.
	/// </summary>
	public static GameObject win;

	public static bool preload;

	/// <summary>
	/// Asks Interface to open its PreLoader through a SendMessage call to OpenWin.
	/// </summary>
	public static void  PreLoad (){

		if (GameObject.Find ("Interface") != null) {

			GameObject.Find ("Interface").SendMessage("OpenWin",GameObject.Find ("Interface").GetComponent<Interface>().PreLoader);

		}
	}

	/// <summary>
	/// Calls Interface.OpenWin directly with PreLoader and the literal 3, not through SendMessage.
	/// </summary>
	public static void  PreLoad (float second){

		GameObject go = null;
		if (GameObject.Find ("Interface") != null) {
			
			go = GameObject.Find ("Interface");
			go.GetComponent<Interface>().OpenWin(go.GetComponent<Interface>().PreLoader,3);

		}
	}

	/// <summary>
	/// Asks Interface to close its PreLoader through CloseWin.
	/// </summary>
	public static void  PreLoadClose (){

		if (GameObject.Find ("Interface") != null) {
			
			GameObject.Find ("Interface").SendMessage("CloseWin",GameObject.Find ("Interface").GetComponent<Interface>().PreLoader);
			
		}
	}

	/// <summary>
	/// Opens the information window with a single button labelled Say.ShowSay(16); pressing it
	/// sends "def" to Interface.
	/// </summary>
	public static void  Message (string caption, string message){

		if (GameObject.Find ("Interface") != null) {
		
			GameObject obj = GameObject.Find ("Interface").GetComponent<Interface>().Message;
			win = obj.transform.FindChild("information").gameObject;

			// If the window is already showing, the call does nothing, so an open message keeps
			// its text and button target.
			if(!win.active){
				// Starting at zero scale lets the iTween call below grow the window to full size
				// over Const.TimeOpenMessageBox.
				win.transform.localScale = new Vector3(0,0,0);
				// Fades the backdrop's Image alpha toward 0.7, unless a Colorise is still running
				// on it.
				Colorises (obj,0.7f, Const.TimeOpenMessageBox);
				GameObject.Find("Interface").SendMessage("OpenWin",obj);
				win.SetActive(true);
				AlphaGroup(win, 1,Const.TimeOpenMessageBox);

				win.transform.FindChild("caption").gameObject.GetComponent<Text>().text = caption;
				win.transform.FindChild("message").gameObject.GetComponent<Text>().text = message;
				win.transform.FindChild("one").FindChild("button").GetComponent<Text>().text = Say.ShowSay(16);

				GameObject.Find ("Interface").GetComponent<Interface>().PlaySoundUI(3);

				iTween.ScaleTo(win,iTween.Hash("x", 1, "y", 1, "z", 1, "time",Const.TimeOpenMessageBox));
				SendMessageOne = "def";
				ButtonsDisabled = false;
			}

		}
	}

	/// <summary>
	/// Same as the two-argument Message but without the active check, so it always overwrites the
	/// window, and button one sends the given method name.
	/// </summary>
	public static void  Message (string caption, string message, string SendMessage){
		
		if (GameObject.Find ("Interface") != null) {
			
			GameObject obj = GameObject.Find ("Interface").GetComponent<Interface>().Message;
			win = obj.transform.FindChild("information").gameObject;

			win.transform.localScale = new Vector3(0,0,0);
			Colorises (obj,0.7f, Const.TimeOpenMessageBox);
			GameObject.Find("Interface").SendMessage("OpenWin",obj);
			win.SetActive(true);
			AlphaGroup(win, 1,Const.TimeOpenMessageBox);

			win.transform.FindChild("caption").gameObject.GetComponent<Text>().text = caption;
			win.transform.FindChild("message").gameObject.GetComponent<Text>().text = message;
			win.transform.FindChild("one").FindChild("button").GetComponent<Text>().text = Say.ShowSay(16);

			GameObject.Find ("Interface").GetComponent<Interface>().PlaySoundUI(3);
			
			iTween.ScaleTo(win,iTween.Hash("x", 1, "y", 1, "z", 1, "time",Const.TimeOpenMessageBox));
			SendMessageOne = SendMessage;
			ButtonsDisabled = false;
		}
	}

	/// <summary>
	/// Opens the question window with buttons labelled Say.ShowSay(28) and Say.ShowSay(29); button
	/// one sends SendYes and button two sends SendNo.
	/// </summary>
	public static void  MessageQuestion (string caption, string message, string SendYes, string SendNo){
		
		if (GameObject.Find ("Interface") != null) {
			
			GameObject obj = GameObject.Find ("Interface").GetComponent<Interface>().Message;
			win = obj.transform.FindChild("question").gameObject;
			
			win.transform.localScale = new Vector3(0,0,0);
			Colorises (obj,0.7f, Const.TimeOpenMessageBox);
			GameObject.Find("Interface").SendMessage("OpenWin",obj);
			win.SetActive(true);
			AlphaGroup(win, 1,Const.TimeOpenMessageBox);
			
			win.transform.FindChild("caption").gameObject.GetComponent<Text>().text = caption;
			win.transform.FindChild("message").gameObject.GetComponent<Text>().text = message;
			win.transform.FindChild("one").FindChild("button").GetComponent<Text>().text = Say.ShowSay(28);
			win.transform.FindChild("two").FindChild("button").GetComponent<Text>().text = Say.ShowSay(29);

			GameObject.Find ("Interface").GetComponent<Interface>().PlaySoundUI(3);
			
			iTween.ScaleTo(win,iTween.Hash("x", 1, "y", 1, "z", 1, "time",Const.TimeOpenMessageBox));
			SendMessageOne = SendYes;
			SendMessageTwo = SendNo;
			ButtonsDisabled = false;
		}
	}

	/// <summary>
	/// Same as the version above, but with the button labels given by the caller.
	/// </summary>
	public static void  MessageQuestion (string caption, string message, string SendYes, string SendNo, string stryes, string strno){
		
		if (GameObject.Find ("Interface") != null) {
			
			GameObject obj = GameObject.Find ("Interface").GetComponent<Interface>().Message;
			win = obj.transform.FindChild("question").gameObject;
			
			win.transform.localScale = new Vector3(0,0,0);
			Colorises (obj,0.7f, Const.TimeOpenMessageBox);
			GameObject.Find("Interface").SendMessage("OpenWin",obj);
			win.SetActive(true);
			AlphaGroup(win, 1,Const.TimeOpenMessageBox);
			
			win.transform.FindChild("caption").gameObject.GetComponent<Text>().text = caption;
			win.transform.FindChild("message").gameObject.GetComponent<Text>().text = message;
			win.transform.FindChild("one").FindChild("button").GetComponent<Text>().text = stryes;
			win.transform.FindChild("two").FindChild("button").GetComponent<Text>().text = strno;

			GameObject.Find ("Interface").GetComponent<Interface>().PlaySoundUI(3);
			
			iTween.ScaleTo(win,iTween.Hash("x", 1, "y", 1, "z", 1, "time",Const.TimeOpenMessageBox));
			SendMessageOne = SendYes;
			SendMessageTwo = SendNo;
			ButtonsDisabled = false;
		}
	}

	/// <summary>
	/// Closes the current window: shrinks win to zero, fades it and the backdrop to 0, then sends
	/// SendMessageOne followed by CloseMessageBox to Interface. Unity's SendMessage reports an
	/// error when Interface has no method of that name, since a receiver is required by default.
	/// </summary>
	public static void  ButtonOne (){
		
		if (!ButtonsDisabled) {
	
			if (GameObject.Find ("Interface") != null) {

					GameObject obj = GameObject.Find ("Interface").GetComponent<Interface>().Message;

		
					iTween.ScaleTo (win, iTween.Hash ("x", 0, "y", 0, "z", 0, "time", Const.TimeOpenMessageBox));
					// Half the open time, so the window is fully transparent by the midpoint of
					// the shrink.
					AlphaGroup (win, 0, Const.TimeOpenMessageBox / 2);
					// If the opening Colorise has not finished yet, this call adds nothing and the
					// backdrop keeps heading toward 0.7.
					Colorises (obj, 0f, Const.TimeOpenMessageBox);
					
					GameObject.Find ("Interface").GetComponent<Interface> ().SendMessage (SendMessageOne);
					GameObject.Find ("Interface").GetComponent<Interface>().SendMessage ("CloseMessageBox");
			}
		}
	}
	
	/// <summary>
	/// Same close sequence as ButtonOne, but it sends SendMessageTwo instead.
	/// </summary>
	public static void  ButtonTwo (){
		
		if (!ButtonsDisabled) {
		
			if (GameObject.Find ("Interface") != null) {
		
					GameObject obj = GameObject.Find ("Interface").GetComponent<Interface>().Message;
					iTween.ScaleTo(win,iTween.Hash("x", 0, "y", 0, "z", 0, "time",Const.TimeOpenMessageBox));
					Colorises (obj,0f, Const.TimeOpenMessageBox);
					AlphaGroup(win, 0,Const.TimeOpenMessageBox/2);
					
					GameObject.Find ("Interface").GetComponent<Interface> ().SendMessage (SendMessageTwo);
					GameObject.Find ("Interface").GetComponent<Interface>().SendMessage ("CloseMessageBox");
			}
		}
	}

	/// <summary>
	/// Only forwards SendMessageThree; the window is neither shrunk nor faded.
	/// </summary>
	public static void  ButtonThree (){
		
		if (!ButtonsDisabled) {
			
			if (GameObject.Find ("Interface") != null) {
				
				GameObject.Find ("Interface").GetComponent<Interface> ().SendMessage (SendMessageThree);
			}
		}
	}

	/// <summary>
	/// Adds a Colorise only when none is present; an existing one keeps its old target and time.
	/// </summary>
	public static void Colorises(GameObject target, float colorTo, float Time){
		if(target.GetComponent<Colorise>() == null)
		{
			target.AddComponent<Colorise>();
			target.GetComponent<Colorise>().time = Time;
			target.GetComponent<Colorise>().colorTo = colorTo;
		}
	}
	
	/// <summary>
	/// Unlike Colorises, this destroys any running AlphaGroup and adds a new one, so a closing fade
	/// replaces an opening fade still in progress.
	/// </summary>
	public static void AlphaGroup(GameObject target, float colorTo, float Time){
		
		if(target.GetComponent<AlphaGroup>() != null)
		{
			Object.Destroy(target.GetComponent<AlphaGroup>());
		}
		
		// The new component's Start measures speed from the alpha at that moment. For example,
		// alpha 1, colorTo 0 and Time 0.25 give 0.25 s per unit, so the fade lasts 0.25 s.
		AlphaGroup fade = target.AddComponent<AlphaGroup>();
		fade.time = Time;
		fade.colorTo = colorTo;
		
	}
}
