/*
 * Holds the round's score and the current selection for other scripts. pointsadd adds multiply to
 * points and the value of Cipher.Cip(multiply) to pointsCL, and the text shows pointsCL.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Global : MonoBehaviour {
	public List<GameObject> targets;
	public List<GameObject> targetsDel;
	public enum Bonus{
		def,
		color,
		exp,
		black,
		freeztime,
		white
	}
	public string select;
	public GameObject sel;
	public float dist;
	public int points;
	public int pointsCL;
	public GameObject CountPoints;
	public int multiply;
	public Bonus bonus = Bonus.def;
	Text pointtext;

	void Start()
	{
		pointtext = CountPoints.GetComponent<Text>();
		targets = new List<GameObject>();
	}
	public void pointsadd()
	{
		points = points + multiply;
		pointsCL = pointsCL + Cipher.Cip(multiply);
		pointtext.text = pointsCL.ToString();
	}

	void Update()
	{           
	}
}
