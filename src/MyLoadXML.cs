/*
 * Parses the assigned XML text on start, with external resolution off, and keeps in nodeList the
 * children of the first Language element whose id is Eng.
 */
using UnityEngine;
using System.Xml;



public class MyLoadXML : MonoBehaviour
{
    public TextAsset Files;
    public XmlDocument xmldoc = new XmlDocument();
    public XmlNodeList nodeList; 

	void Start () 
    {
        xmldoc.XmlResolver = null;
        xmldoc.LoadXml(Files.text);
        XmlNode rootNode = xmldoc.DocumentElement;    
        string Lang = "descendant::Language[@id='Eng']";
        nodeList = rootNode.SelectNodes(Lang);   
        nodeList = nodeList[0].ChildNodes;           
	}
	
}
