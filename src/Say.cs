using UnityEngine;
using System.Xml;

/// <summary>
/// Texts of the game in the language stored under "language" (Eng when none). Text n is the n-th
/// child of Language[@id] in Resources/Language/Language.xml.
/// </summary>
public class Say
{
	private static XmlDocument xmldoc;

	public static string ShowSay(int n)
	{
		if (xmldoc == null)
		{
			xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml((Resources.Load("Language/Language", typeof(TextAsset)) as TextAsset).text);
		}
		string lang = PlayerPrefs.GetString("language");
		if (lang == string.Empty)
		{
			lang = "Eng";
		}
		XmlNodeList nodeList = xmldoc.DocumentElement.SelectNodes("descendant::Language[@id='" + lang + "']");
		return nodeList[0].ChildNodes[n].InnerText;
	}
}
