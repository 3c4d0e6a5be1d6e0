/*
 * Drives one ball in a drag-to-chain game. Pressing a ball starts a chain in the shared Global
 * object, held in global.targets, global.sel and global.select. Dragging onto a matching ball near
 * the chain adds it. Releasing kills the chain through KillSpheres and RemoveEye if it holds more
 * than two balls, and otherwise clears the highlights. Bonus balls run their own effects (bomb
 * growth, black shaking, bomb2 launch, white colour sweep), and trigger contacts pass explosions
 * on to neighbours. Start must run before any mouse handler, because every path uses the cached
 * global and scGen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class eyeLogic : MonoBehaviour {

	/// <summary>
	/// Plays the selection sound; Slected raises its PitchController base pitch as the chain grows
	/// and OnUp puts it back to 1.
	/// </summary>
	public AudioSourceController m_volumeLinear;
	public AudioSourceController m_KillObjects;
	public AudioSourceController m_KillObject;
	public AudioSourceController m_CollShperes;
	/// <summary>
	/// Called with a different first argument per effect: 1 black, 2 bomb, 3 bomb2, 7 white sweep,
	/// 4 and 10 for heavy bumps.
	/// </summary>
	public AudioSourceController m_Sounds;

	public GameObject globalObj;
	public Global global;
	/// <summary>
	/// Gates OnDown; boom clears it so a detonating bomb cannot start a new chain.
	/// </summary>
	public bool Enabled = true;
	/// <summary>
	/// Balls of a released chain waiting for RemoveEye, which destroys them and empties the list
	/// after 1.5 s.
	/// </summary>
	public List<GameObject> targetsDel = new List<GameObject>();
	public GameObject Gen;
	public Generator scGen;
	public Bonus bonus;
	/// <summary>
	/// Decides what pressing the ball and its trigger contacts do; freeztime is read only when a
	/// chain is killed.
	/// </summary>
	public enum Bonus{def=0, color=1, exp=2,black=3, freeztime=4,white=5,bomb2=6}
	public bool sel;
	public int BunusScore;
	public GameObject textShot;
	/// <summary>
	/// Sum of a released chain's score, shown by Showtext and reset to 0 at the end of KillSpheres.
	/// </summary>
	public int CountScores;
	public AudioClip[] clips;
	public clr color;
	/// <summary>
	/// Becomes down on touching the Floor or a ball already down, so the state spreads up a settled
	/// pile.
	/// </summary>
	public action shpere = action.fly;
	public enum action{fly,down}
	/// <summary>
	/// whiteExp matches balls by this value and whiteBonus chooses each ball's fate from it.
	/// </summary>
	public enum clr{red, green, blue,purpur, white, black, bomb, freez, coloring,bomb2};

	/// <summary>
	/// Only balls with this set are reached by a white sweep.
	/// </summary>
	public bool clon;
	/// <summary>
	/// Caps collision sounds at two per ball.
	/// </summary>
	private int countColl = 0;
	private AudioSource AU;
	private Vector3 posMouse;
	private bool play;
	/// <summary>
	/// Unscaled x size taken before any tween, the base for the bomb radii in boom.
	/// </summary>
	private float myScale;

	/// <summary>
	/// Gen must be set in the inspector, and objects named GLOBAL and ScoreTextShot must exist, or
	/// the lookups below fail.
	/// </summary>
	void Start () {
		AU = gameObject.GetComponent<AudioSource>();
		textShot = GameObject.Find("ScoreTextShot");
		scGen = Gen.GetComponent<Generator>();
		globalObj = GameObject.Find("GLOBAL");
		global = globalObj.GetComponent<Global>();
	    myScale = this.gameObject.transform.localScale.x;
	}
	/// <summary>
	/// Portrait screens take ScaleFactorMini and landscape ones ScaleFactorNorm, each axis
	/// multiplied by ScaleFactor.
	/// </summary>
	public void SetScale()
	{
		if (Screen.height > Screen.width) {
			this.gameObject.transform.localScale = new Vector3 (Const.ScaleFactorMini.x * Const.ScaleFactor, Const.ScaleFactorMini.y * Const.ScaleFactor, Const.ScaleFactorMini.z * Const.ScaleFactor);
				} else {
			this.gameObject.transform.localScale = new Vector3 (Const.ScaleFactorNorm.x * Const.ScaleFactor, Const.ScaleFactorNorm.y * Const.ScaleFactor, Const.ScaleFactorNorm.z * Const.ScaleFactor);
				}
		 
	}

	/// <summary>
	/// Starts a chain unless input is paused or disabled. A colour ball sets select to "bonus" so
	/// any ball may follow it. Bomb, black and bomb2 balls fire their effect at once, and a white
	/// ball arms global.bonus for the next OnEnter.
	/// </summary>
	public void OnDown()
	{
		if (Enabled == true && GameLogic.pausa == false&& GameLogic.MouseEnabled == true) {

						sel = true;
						GameLogic.nameEye = name;
						global.select = name;
						switch (bonus) {
								case (Bonus.color):
										global.select = "bonus";
										break;
								case (Bonus.exp): 
										if (Enabled == true) {
												ExpBall ();
										}
										break;
								case (Bonus.black):
										 
										BlackBall ();
										break;
							case (Bonus.white):
								global.bonus = Global.Bonus.white;
								break;
							case (Bonus.bomb2):
								StartCoroutine (Bomb2 ());
								break;
						}
						// The pressed ball becomes both the chain's first entry and its last
						// selected ball, the anchor for the distance test in OnEnter.
						global.sel = this.gameObject;
						global.targets.Add (this.gameObject);
						transform.GetChild (0).gameObject.SetActive (true);
						if (Const.SoundSelect) {
								m_volumeLinear.PlayAudio ();
						}
			
				}
	}	
	/// <summary>
	/// Makes the collider a trigger so the ball flies through others, setting them off in
	/// OnTriggerEnter2D. It launches toward the centre (vx -5 if x &gt; 0, else +5, vy 20) with a
	/// 1000 degree spin, and Exp runs 1.3 s after the start.
	/// </summary>
	public IEnumerator Bomb2()
	{ 
		UnityEngine.Debug.Log ("bomb2Boom");
		m_Sounds.PlayAudio (3, 0.7F);
		GetComponent<CircleCollider2D> ().isTrigger = true;

	if (this.gameObject.transform.position.x > 0) {
			GetComponent<Rigidbody2D>().velocity = new Vector2(-5,20);
			iTween.RotateAdd (this.gameObject, iTween.Hash("z", 1000, "time", 2));
		} 
		else 
		{
			GetComponent<Rigidbody2D>().velocity = new Vector2(5,20);
			iTween.RotateAdd(this.gameObject, iTween.Hash("z", -1000, "time", 2));
		}
		yield return new WaitForSeconds (0.3F);
		Invoke ("Exp", 1F);
	}
	public void ExpBall()
	{		
		StartCoroutine (boom ());
	}
	/// <summary>
	/// The rigidbody is removed so the bomb stays put while its trigger grows. Example: myScale 0.5
	/// and r_bomb 0 give a target radius of 0.6 for Update. At 0.3 s the radius jumps to 1, at 0.4
	/// s it becomes a trigger of radius 2 × myScale, and Exp follows at 0.9 s.
	/// </summary>
	public IEnumerator boom()
	{	
		float posX = this.gameObject.transform.position.x;
		Enabled = false;
		m_Sounds.PlayAudio (2, 0.7F);
		Destroy (GetComponent<Rigidbody2D>());
		radius = myScale * (1.2f + PlayerPrefs.GetFloat("r_bomb"));
		UnityEngine.Debug.Log(myScale + "||" + myScale * 5);
		if (Const.Effects == true) {
				this.gameObject.transform.GetChild (1).particleSystem.Play ();
		}
		bigger = true;
		iTween.ScaleBy (this.gameObject, iTween.Hash ("x", 1.5F, "y", 1.5F, "z", 1.5F, "time", 0.5F, "easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds (0.3F);
		GetComponent<CircleCollider2D> ().radius = 1;
		yield return new WaitForSeconds (0.1F);
		bigger = true;
		GetComponent<CircleCollider2D> ().isTrigger = true;
		GetComponent<CircleCollider2D> ().radius = myScale * 2;
		yield return new WaitForSeconds (0.5F);
		Exp ();
	}
	public float radius;
	bool bigger;
	/// <summary>
	/// While bigger is set, each frame moves the collider radius the fraction Time.deltaTime × 25
	/// of the way to radius (about 0.42 at 60 fps). It stops once the radius reaches or passes the
	/// target, at once if it is already larger.
	/// </summary>
	void Update()
	{
		if (bigger) {
			GetComponent<CircleCollider2D> ().radius = Mathf.Lerp (GetComponent<CircleCollider2D> ().radius, radius, Time.deltaTime*25);
			if (GetComponent<CircleCollider2D> ().radius >= radius) {
								bigger = false;
				
					}
		}
	}
    /// <summary>
    /// Keeps BlackBall to one run although OnDown and bomb2 contacts can both call it.
    /// </summary>
    bool activeBlackBall = false;
    /// <summary>
    /// For 3 s the ball shakes as a fixed trigger, exploding most touching balls (not black or
    /// white ones) through OnTriggerEnter2D, and then runs Exp.
    /// </summary>
    public void BlackBall()
    {
        if (!activeBlackBall)
        {
            if (Const.Effects == true)
            {
                this.gameObject.transform.GetChild(2).particleSystem.Play();
            }
            m_Sounds.PlayAudio(1);
            GetComponent<CircleCollider2D>().isTrigger = true;
            Destroy(GetComponent<Rigidbody2D>());
            iTween.ShakePosition(this.gameObject, iTween.Hash("x", 0.1F, "y", 0.1F, "z", 0.1F, "time", 3.0F));
            Invoke("Exp", 3);
            activeBlackBall = true;
        }
    }

	/// <summary>
	/// Requested through SendMessage from whiteExp. The collider grows toward 1.2, and after 0.5 s
	/// the ball resolves by colour: black starts BlackBall, bomb starts ExpBall, bomb2 starts
	/// Bomb2, freez also freezes time, and every other colour runs Exp.
	/// </summary>
	public IEnumerator whiteBonus()
	{
		radius = 1.2f;
		bigger = true;
		if (Const.QualityLevel == 3) {
						this.gameObject.transform.GetChild (0).gameObject.SetActive (true);
				}
		m_Sounds.PlayAudio (7);
		iTween.ShakePosition (this.gameObject, iTween.Hash("x", 0.1F, "y", 0.1F, "z", 0.1F, "time", 0.5F));
		yield return new WaitForSeconds (.5F);
		switch (color) {
						case (eyeLogic.clr.black): 
								BlackBall ();
								break;
						case (eyeLogic.clr.bomb):
								ExpBall ();
								break;
						case (eyeLogic.clr.coloring):
								Exp ();
								break;
						case (eyeLogic.clr.blue):
								Exp ();
								break;
						case (eyeLogic.clr.purpur):			
								Exp ();
								break;
						case (eyeLogic.clr.red):
								Exp ();
								break;
						case (eyeLogic.clr.green):
								Exp ();
								break;
						case (eyeLogic.clr.white):
								Exp ();
								break;
						case (eyeLogic.clr.freez):
								scGen.SendMessage ("FreezTime");
								Exp ();
								break;
			case (eyeLogic.clr.bomb2):
				StartCoroutine (Bomb2 ()); 
				break;
		}
		
		
	}
	/// <summary>
	/// Sweeps every scene ball with this ball's colour and clon set, waiting one frame between each
	/// so the explosions ripple.
	/// </summary>
	public IEnumerator whiteExp()
	{
		UnityEngine.Debug.Log ("whiteExp");
		int i = 0;
		foreach (eyeLogic item in GameObject.FindObjectsOfType(typeof(eyeLogic)))
		{
			if(item.color == this.color && item.clon == true &&item != null ){
				
					UnityEngine.Debug.Log (item.name);
					i++;
					
					if(item != null && item.GetComponent<eyeLogic>() != null){
						item.SendMessage ("whiteBonus");
					}
					yield return new WaitForEndOfFrame();
				}
		}
	}

	/// <summary>
	/// When a white bonus is armed, entering another ball explodes the white ball and sweeps the
	/// entered ball's colour. A colour ball copies the chain's current name so it always matches.
	/// </summary>
	public void OnEnter()
	{
		if (global.sel != null && GameLogic.pausa == false&& GameLogic.MouseEnabled == true) {
						UnityEngine.Debug.Log ("enter");
						if (global.bonus == Global.Bonus.white && this.gameObject != global.sel) {
								global.sel.GetComponent<eyeLogic> ().Exp ();	
								StartCoroutine (whiteExp ());
								global.bonus = Global.Bonus.def;
						}
			if(bonus == Bonus.color)
				name = global.select;
						// Under "bonus" any ball matches, except the one just added.
						if (name == global.select || (global.select == "bonus" && this.gameObject != global.targets [global.targets.Count - 1])) {
								if (global.sel != null) {
										global.dist = Vector3.Distance (global.sel.transform.position, this.gameObject.transform.position);
								}
					
								// Joins only within 1.8 × this ball's x scale of the last selected
								// ball; at scale 0.5 that is 0.9 units.
								if (global.dist < 1.8 * this.gameObject.transform.localScale.x) {
										global.sel = this.gameObject;
										// Only colour, bomb and plain balls change select; other
										// bonus kinds leave it as it was.
										switch (bonus) {
												case (Bonus.color):
									
														global.select = "bonus";
														break;
												case (Bonus.exp):
														global.select = "exp";
														break;
												case (Bonus.def):
														global.select = name;
														break;
										}
										Slected ();
								} else {
										// For chains longer than two, the drag may also join at
										// any chain member in range, unless the last selected ball
										// is a colour ball.
										if (global.targets.Count > 2 && global.sel.GetComponent<eyeLogic> ().bonus != Bonus.color) {
									
									
												
												for (int i = 0; i < global.targets.Count; i++) {
														if (global.targets [i] != null && this.gameObject != null) {

																float dist2 = Vector3.Distance (global.targets [i].transform.position, this.gameObject.transform.position);
																
																if (dist2 < 1.8 * this.gameObject.transform.localScale.x) {
																		global.sel = this.gameObject;
																		switch (bonus) {
																				case (Bonus.color):
																						
																						global.select = "bonus";
																						break;
																				case (Bonus.exp):
																						global.select = "exp";
																						break;
																				case (Bonus.def):
																						global.select = name;
																						break;
																		}
																		Slected ();
																}
														}
												}
										}
								}
						}
				}
	}
	/// <summary>
	/// Unity sends OnMouseUp to the ball the press began on, so that ball runs the kill and owns
	/// the score popup. posMouse fixes where the popup appears.
	/// </summary>
	public void OnUp()
	{
		global.bonus = Global.Bonus.def;
		posMouse = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		m_volumeLinear.GetComponent<PitchController> ().m_basePitch = 1;
		if (GameLogic.pausa == false) {
						
						global.select = null;
						
			// Chains of one or two balls are only unhighlighted and cleared.
			if (global.targets.Count > 2) {
								StartCoroutine (KillSpheres ());
						} else {
								for (int i = 0; i < global.targets.Count; i++) {
											if (global.targets [i] != null) {
												global.targets [i].transform.GetChild (0).gameObject.SetActive (false);
												global.targets [i].GetComponent<eyeLogic> ().sel = false;
											}
									  }
								global.targets.RemoveRange(0, global.targets.Count);
						}
				}
	}

	/// <summary>
	/// Each ball stops colliding and falling, shrinks and fades over 0.4 s, and scores the chain
	/// length plus its BunusScore. Four plain balls thus give 4 × 4 = 16. One ball is handled per
	/// physics step, each with a kill sound.
	/// </summary>
	IEnumerator KillSpheres(){
		// Takes the released chain, so a chain started meanwhile collects in a new list.
		List<GameObject> targets = global.targets;
		global.targets = new List<GameObject>();
		for (int i = 0; i < targets.Count; i++) {
			targetsDel.Add (targets[i]);
			if(targets [i] != null)
														{

															if(targets [i].GetComponent<CircleCollider2D>() != null)
															{
																targets [i].GetComponent<CircleCollider2D>().enabled =false;
															}
															if(targets [i].GetComponent<Rigidbody2D>() != null)
															{
																targets [i].GetComponent<Rigidbody2D>().gravityScale = 0;
															}
															
															if (Const.Effects == true) {
																	targets [i].transform.GetChild(1).particleSystem.Play();
																}
															if (targets [i].GetComponent<eyeLogic> ().bonus == eyeLogic.Bonus.freeztime) {
																	scGen.SendMessage ("FreezTime");
																}
															iTween.ScaleTo (targets [i], iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.4F));
															iTween.ColorTo (targets [i].transform.GetChild (0).gameObject, iTween.Hash("a", 0, "time", 0.4F));
															scGen.KillCount += targets.Count + targets [i].GetComponent<eyeLogic> ().BunusScore;
															CountScores +=targets.Count + targets [i].GetComponent<eyeLogic> ().BunusScore;
															
															yield return  new WaitForFixedUpdate ();						
															m_KillObjects.PlayAudio();
															}
										
			scGen.TextCountKill.text = Cipher.Cip (scGen.KillCount).ToString () + "/" + Cipher.Cip (scGen.KillCountBefor).ToString ();
		}
		// RemoveEye reads only targetsDel, which was filled above.
		StartCoroutine (RemoveEye ());
		// The popup shows the chain's score once every ball has added its share.
		if (CountScores > 0 ) {
			StartCoroutine (Showtext ());
		}
		CountScores = 0;
	}
	void OnMouseDown()
	{
		OnDown ();
	}  
	
	void OnMouseEnter()
	{
		OnEnter ();
	}
	void OnMouseUp()
	{
		OnUp ();
	}
	/// <summary>
	/// Not called in this file.
	/// </summary>
	IEnumerator ColRadius(float from, float to)
	{
		while (from < to) {
			UnityEngine.Debug.Log(gameObject.GetComponent<CircleCollider2D>().radius);
			yield return new WaitForSeconds(0.01f);
			to = to + 0.05f;
			gameObject.GetComponent<CircleCollider2D>().radius = gameObject.GetComponent<CircleCollider2D>().radius + to;
				}
	}

	/// <summary>
	/// StartCoroutine runs this up to its first yield at once, so the text reads CountScores before
	/// KillSpheres resets it. The popup grows to scale 1 over 0.5 s, fades over 0.4 s and is
	/// destroyed.
	/// </summary>
	public IEnumerator Showtext()
	{
		GameObject text = UnityEngine.Object.Instantiate(textShot, new Vector3(posMouse.x, posMouse.y, -19), Quaternion.EulerAngles(0,0,0)) as GameObject;
		
		text.GetComponent<TextMesh>().text = Cipher.Cip(CountScores).ToString();
		
		iTween.ScaleTo (text, iTween.Hash("x", 1F, "y", 1F, "z", 1F, "time", 0.5F));
		yield return new WaitForSeconds (.5F);
		iTween.ColorTo (text, iTween.Hash("a", 0, "time", 0.4F));
		yield return new WaitForSeconds(0.4F);
		Destroy(text);
	}
	/// <summary>
	/// Objects named "back" are ignored. Black and bomb balls set off any touched ball but black
	/// and white ones. Bomb2 spares only white balls and can also start a black ball.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll != null && coll.name != "back") {
						if (bonus == Bonus.black || bonus == Bonus.exp) {
								if (coll.GetComponent<eyeLogic> ().bonus != eyeLogic.Bonus.black && coll.GetComponent<eyeLogic> ().bonus != eyeLogic.Bonus.white) {
										if (coll.GetComponent<eyeLogic> ().bonus == eyeLogic.Bonus.exp) {
												coll.GetComponent<eyeLogic> ().ExpBall ();
										} else if(coll.GetComponent<eyeLogic> ().bonus == eyeLogic.Bonus.bomb2){
											coll.GetComponent<eyeLogic>().SendMessage("Bomb2");
										}else {
												coll.GetComponent<eyeLogic> ().Exp ();
										}


								}
						}
			if (bonus == Bonus.bomb2 && coll.GetComponent<eyeLogic>() != null) {
				UnityEngine.Debug.Log(coll.GetComponent<eyeLogic>().bonus);
				if (coll.GetComponent<eyeLogic> ().bonus != Bonus.white) {
					if (coll.GetComponent<eyeLogic> ().bonus == Bonus.black) {
						coll.GetComponent<eyeLogic> ().BlackBall ();
					} else if (coll.GetComponent<eyeLogic> ().bonus == eyeLogic.Bonus.exp) {
						coll.GetComponent<eyeLogic> ().ExpBall ();
					} else if (coll.GetComponent<eyeLogic> ().bonus == eyeLogic.Bonus.bomb2) {
						coll.GetComponent<eyeLogic> ().SendMessage ("Bomb2");
					} else {
						coll.GetComponent<eyeLogic> ().Exp ();
					}
						
					
				}
			}
				}
	}
	/// <summary>
	/// Landing on the Floor or on a settled ball marks this one settled and plays at most two bump
	/// sounds.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.name == "Floor") {
			shpere = action.down;
			if (countColl < 2 && Const.SoundCollision) {
				m_CollShperes.PlayAudio (3, .3F);	
				countColl++;
			}
				} else if (coll.gameObject.GetComponent<eyeLogic>() != null && coll.gameObject.GetComponent<eyeLogic>().shpere == action.down) {
						
			shpere = action.down;
						if(bonus == Bonus.bomb2 && GetComponent<Rigidbody2D>() != null)
						{
							// sqrMagnitude above 10 means a speed above about 3.16 units per
							// second.
							if(GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 10 && Const.SoundCollision){
							m_Sounds.PlayAudio (4, .2F);
							}
						}
						if(bonus == Bonus.black && GetComponent<Rigidbody2D>() != null)
						{
							if(GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 10 && Const.SoundCollision){
							m_Sounds.PlayAudio (10, .2F);
							}
						}
						// The value passed shrinks with height: below y 0 it is 0.3, up to 2 it is
						// 0.25, up to 3 it is 0.15, up to 4 it is 0.1, up to 5 it is 0.05, up to 6
						// it is 0.02. At y 2.5 that gives 0.15; at exactly 0 or at 6 and above no
						// sound plays.
						if (countColl < 2 && Const.SoundCollision) {
								if (bonus != Bonus.bomb2 && bonus != Bonus.black) {
										if (this.gameObject.transform.position.y < 0) {
												m_CollShperes.PlayAudio (.3F);
										} else {
												if (this.gameObject.transform.position.y > 0) {
														if (this.gameObject.transform.position.y < 2) {

																m_CollShperes.PlayAudio (.25F);
														} else {
																if (this.gameObject.transform.position.y > 0) {
																		if (this.gameObject.transform.position.y < 3) {
																				m_CollShperes.PlayAudio (.15F);
																		} else {
																				if (this.gameObject.transform.position.y > 0) {
																						if (this.gameObject.transform.position.y < 4) {
																								m_CollShperes.PlayAudio (.1F);
																						} else {
																								if (this.gameObject.transform.position.y > 0) {
																										if (this.gameObject.transform.position.y < 5) {
																												m_CollShperes.PlayAudio (.05F);

																										} else {
																												if (this.gameObject.transform.position.y > 0) {
																														if (this.gameObject.transform.position.y < 6) {
																																m_CollShperes.PlayAudio (.02F);
																														}
																												}
																										}
																								}
																						}
																				}
																		}
																}
														}
												}
										}
								}
								// Counts even when no sound played, so the cap still applies.
								countColl++;
						}
				}
	}

	/// <summary>
	/// Makes Exp run once even when several bombs hit the ball.
	/// </summary>
	bool Ikill = false;
	/// <summary>
	/// Scores a single ball as 5 plus BunusScore, shrinks and fades it over 0.4 s and destroys it
	/// at 0.5 s. Bomb2 balls skip the particle burst.
	/// </summary>
	public void Exp()
	{
		if (!Ikill) {
			
						Ikill = true;
						global.pointsadd ();
						
						m_KillObjects.PlayAudio();
						UnityEngine.Debug.Log(name);
						if (gameObject.GetComponents<CircleCollider2D>().Length != 0) {
								GetComponent<CircleCollider2D> ().enabled = false;
						}
						if (GetComponent<Rigidbody2D> () != null) {
								GetComponent<Rigidbody2D> ().gravityScale = 0;
						}
						if (bonus != Bonus.bomb2 && Const.Effects == true) {
								this.gameObject.transform.GetChild (1).particleSystem.Play ();
				
						}
						iTween.ScaleTo (this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.4F));
						iTween.ColorTo (transform.GetChild (0).gameObject, iTween.Hash("a", 0, "time", 0.4F));
						scGen.KillCount += 5 + BunusScore;
						scGen.TextCountKill.text = Cipher.Cip (scGen.KillCount).ToString () + "/" + Cipher.Cip (scGen.KillCountBefor).ToString ();
						// Keeps the remaining-ball count from going below zero.
						if (scGen.SphereCount > 0) {
								scGen.SphereCount--;
						}	
						scGen.ShowKills ();
						StartCoroutine (destr ());
				}
	}
	IEnumerator destr()
	{
		yield return new WaitForSeconds (.5F);
		Destroy (this.gameObject);
	}
	/// <summary>
	/// Every queued entry, null or not, adds points and, while SphereCount is above zero, moves one
	/// ball from remaining to killed. After 1.5 s the balls still present are destroyed and the
	/// list is emptied.
	/// </summary>
	IEnumerator RemoveEye()
	{
		
		for(int i = 0; i < targetsDel.Count; i++)
		{
			global.pointsadd ();
			if (scGen.SphereCount > 0) {
				scGen.SphereCount--;
				scGen.kills ++;		
				scGen.ShowKills ();
			}	

		}
		yield return new WaitForSeconds (1.5F);
		for(int i = 0; i < targetsDel.Count; i++)
		{
			if(targetsDel[i] != null)
			{				
				Destroy(targetsDel[i]);
			}
		}
		targetsDel.RemoveRange (0, targetsDel.Count);
	}
	/// <summary>
	/// Adds the ball only if it is not yet in the chain; pitch rises by chain length / 50, so 5
	/// balls add 0.1.
	/// </summary>
	public void Slected()
	{
		if(!sel)
		{
			if (Const.SoundSelect) {
				
				m_volumeLinear.GetComponent<PitchController>().m_basePitch += global.targets.Count/50f;
				m_volumeLinear.PlayAudio();
				
			}
			global.targets.Add(this.gameObject);
			transform.GetChild(0).gameObject.SetActive(true);
			sel = true;
		}
	}
}
