/*
 * Stores a Data record of eight integer fields as XML in a file named gmts.xml, resolved against
 * the process's current directory. GetDeviceData loads that file into the shared gameData field,
 * or creates and writes a default record when the file is absent. SaveGameData replaces gameData
 * with a new all-zero record and writes it through SaveData.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

[XmlRootAttribute]
public class Data
{
	[XmlElementAttribute]
	public int Package01;
	[XmlElementAttribute]
	public int Package02;
	[XmlElementAttribute]
	public int Package03;
	[XmlElementAttribute]
	public int Package04;
    [XmlElementAttribute]
    public int Package05;
    [XmlElementAttribute]
    public int Package06;
    [XmlElementAttribute]
    public int Package07;
    [XmlElementAttribute]
    public int Package08;
}

public class DeviceData : MonoBehaviour {
    Data gameData;

	// Use this for initialization
	void Start () {
	
	}

    void SaveData(Data gData)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(Data));
        XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
        // Mapping the empty prefix to the empty namespace stops the serializer from adding xsi and
        // xsd declarations to the root element.
        ns.Add(string.Empty, string.Empty);

        var xws = new XmlWriterSettings();
        xws.OmitXmlDeclaration = true;
        xws.Indent = true;

        // File.Create truncates an existing file, so each save replaces the whole document.
        using (var file = File.Create("gmts.xml"))
        using (var writer = XmlWriter.Create(file, xws))
        {

            serializer.Serialize(writer, gData, ns);
        }
    }

    public void GetDeviceData()
    {
        XmlSerializer deserializer = new XmlSerializer(typeof(Data));
        if (!File.Exists("gmts.xml"))
        {
            Debug.Log("File Not Exist");
            gameData = new Data();
            SaveData(gameData);
        }
        else
        {
            Debug.Log("File Already Exist");
            using (var file = File.OpenRead("gmts.xml"))
            {
                // The as cast leaves gameData null if the deserialized object is not a Data.
                gameData = deserializer.Deserialize(file) as Data;
            }
        }
    }

    public void SaveGameData()
    {
        gameData = new Data();
        SaveData(gameData);
    }
	
}
