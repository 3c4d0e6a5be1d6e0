/*
 * Encodes a string's UTF-8 bytes as Base64 with each '/' replaced by '-'. FromBase64 reverses that
 * swap before decoding back to text.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ConvertTo : MonoBehaviour {

	public static string ToBase64(string s) {
		var utf8 = System.Text.Encoding.UTF8.GetBytes(s);
		var base64 = System.Convert.ToBase64String(utf8);
		return Regex.Replace(base64,"/","-");
	}
	
	public static string FromBase64(string s) {
		string word = Regex.Replace(s,"-","/");
		var base64 = System.Convert.FromBase64String(word);
		return System.Text.Encoding.UTF8.GetString(base64);
	}
}
