/*
 * Loads, saves and reads per-character texts kept as XML under Resources.
 * ChudikiLocalizationSetSerialization is the root and holds a list of
 * ChudikiLocalizationSerialized entries, whose sixteen string fields map to attributes
 * AttributeName0 to AttributeName15. LoadFile parses a TextAsset into the static
 * ChudikiLocalizationSet, and GetTextTiChudikiInfo then reads from it by id, so LoadFile must run
 * first. GetAndLoadFile parses the same way but returns the result and leaves that field alone.
 * CreateNew builds one entry and writes it through SaveFile to nine files in the Resources folder
 * under Application.dataPath.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using ZKWCryptoPlayerPrefs;

/// <summary>
/// The root element must be named ChudikiLocalization, because the readers below hand that element
/// to the serializer.
/// </summary>
[XmlRoot("ChudikiLocalization")]
public class ChudikiLocalizationSetSerialization
{
    /// <summary>
    /// Each ChudikiLocalization child of ChudikiLocalizationSet becomes one entry, kept in file
    /// order, and GetTextTiChudikiInfo reads only entry 0.
    /// </summary>
    [XmlArray("ChudikiLocalizationSet")]
    [XmlArrayItem("ChudikiLocalization", typeof(ChudikiLocalizationSerialized))]

    public List<ChudikiLocalizationSerialized> ChudikiLocalizationSet = new List<ChudikiLocalizationSerialized>();

    /// <summary>
    /// XmlSerializer needs this parameterless constructor. It leaves the list empty rather than
    /// null, so CreateNew can call Add at once.
    /// </summary>
    public ChudikiLocalizationSetSerialization()
    {
        ChudikiLocalizationSet = new List<ChudikiLocalizationSerialized>();
    }

}

/// <summary>
/// Holds one entry of sixteen texts, where attribute AttributeNameN fills _ChudikNInfo. An
/// attribute missing from the file leaves its field null.
/// </summary>
public class ChudikiLocalizationSerialized
{

    [XmlAttribute("AttributeName0")]
    public string _Chudik0Info;

    [XmlAttribute("AttributeName1")]
    public string _Chudik1Info;


    [XmlAttribute("AttributeName2")]
    public string _Chudik2Info;


    [XmlAttribute("AttributeName3")]
    public string _Chudik3Info;

    [XmlAttribute("AttributeName4")]
    public string _Chudik4Info;


    [XmlAttribute("AttributeName5")]
    public string _Chudik5Info;


    [XmlAttribute("AttributeName6")]
    public string _Chudik6Info;

    [XmlAttribute("AttributeName7")]
    public string _Chudik7Info;


    [XmlAttribute("AttributeName8")]
    public string _Chudik8Info;


    [XmlAttribute("AttributeName9")]
    public string _Chudik9Info;

    [XmlAttribute("AttributeName10")]
    public string _Chudik10Info;


    [XmlAttribute("AttributeName11")]
    public string _Chudik11Info;


    [XmlAttribute("AttributeName12")]
    public string _Chudik12Info;

    [XmlAttribute("AttributeName13")]
    public string _Chudik13Info;


    [XmlAttribute("AttributeName14")]
    public string _Chudik14Info;


    [XmlAttribute("AttributeName15")]
    public string _Chudik15Info;




}


public static class ChudikiLocalizationReedSerialization
{
    /// <summary>
    /// Holds the result of LoadFile. It is null until a load succeeds, and each later call replaces
    /// the whole set.
    /// </summary>
    public static ChudikiLocalizationSetSerialization ChudikiLocalizationSet;

    public static void LoadFile(string _name)
    {

        string filePath = _name;
        XmlDocument doc = new XmlDocument();
        // A null resolver keeps parsing from fetching external DTDs or entities.
        doc.XmlResolver = null;

        // This new TextAsset is dropped at once, because the loaded asset replaces it on the next
        // step.
        TextAsset datasAsset = new TextAsset();

        // _name is a Resources path without an extension, e.g. ChudikiEng for the ChudikiEng.xml
        // that SaveFile writes into Resources.
        datasAsset = (TextAsset)Resources.Load(filePath, typeof(TextAsset));
        doc.LoadXml(datasAsset.text);

        XmlSerializer serializer = new XmlSerializer(typeof(ChudikiLocalizationSetSerialization));
        // The file must begin with an XML declaration, as the serializer's output does, so that
        // child node 1 is the ChudikiLocalization root element.
        XmlReader reader = new XmlNodeReader(doc.ChildNodes[1]);
        // The field is cleared before deserializing, so if Deserialize throws, the field stays
        // null instead of keeping the previous set.
        ChudikiLocalizationSet = null;
        ChudikiLocalizationSet = (ChudikiLocalizationSetSerialization)serializer.Deserialize(reader);

    }

    /// <summary>
    /// Parses the same way as LoadFile but returns the set, leaving the static
    /// ChudikiLocalizationSet as it was.
    /// </summary>
    public static ChudikiLocalizationSetSerialization GetAndLoadFile(string _name)
    {

        string filePath = _name;
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        TextAsset datasAsset = new TextAsset();

        datasAsset = (TextAsset)Resources.Load(filePath, typeof(TextAsset));
        doc.LoadXml(datasAsset.text);

        XmlSerializer serializer = new XmlSerializer(typeof(ChudikiLocalizationSetSerialization));
        XmlReader reader = new XmlNodeReader(doc.ChildNodes[1]);
        return (ChudikiLocalizationSetSerialization)serializer.Deserialize(reader);


    }

    /// <summary>
    /// Writes the set as XML to Application.dataPath/Resources/&lt;saveAs&gt;.xml. FileMode.Create
    /// empties any existing file of that name before writing.
    /// </summary>
    public static void SaveFile(string saveAs, ChudikiLocalizationSetSerialization LocalizationSet)
    {
        var serializer = new XmlSerializer(typeof(ChudikiLocalizationSetSerialization));
        var stream = new FileStream(Application.dataPath + "/Resources/" + saveAs + ".xml", FileMode.Create);
        serializer.Serialize(stream, LocalizationSet);
        stream.Close();
    }

    /// <summary>
    /// Writes one identical entry to nine files, one per suffix (Eng, Spa, Por, Ger, Chi, Jap, Itl,
    /// Ru, Frc), overwriting existing copies. Each field gets the text ID chudik followed by its
    /// own index.
    /// </summary>
    public static void CreateNew()
    {
        ChudikiLocalizationSetSerialization _LocalizationSet = new ChudikiLocalizationSetSerialization();
        ChudikiLocalizationSerialized _Local = new ChudikiLocalizationSerialized();
        _Local._Chudik0Info = "ID chudik 0";
        _Local._Chudik1Info = "ID chudik 1";
        _Local._Chudik2Info = "ID chudik 2";
        _Local._Chudik3Info = "ID chudik 3";
        _Local._Chudik4Info = "ID chudik 4";
        _Local._Chudik5Info = "ID chudik 5";
        _Local._Chudik6Info = "ID chudik 6";
        _Local._Chudik7Info = "ID chudik 7";
        _Local._Chudik8Info = "ID chudik 8";
        _Local._Chudik9Info = "ID chudik 9";
        _Local._Chudik10Info = "ID chudik 10";
        _Local._Chudik11Info = "ID chudik 11";
        _Local._Chudik12Info = "ID chudik 12";
        _Local._Chudik13Info = "ID chudik 13";
        _Local._Chudik14Info = "ID chudik 14";
        _Local._Chudik15Info = "ID chudik 15";

        _LocalizationSet.ChudikiLocalizationSet.Add(_Local);

        SaveFile("ChudikiEng", _LocalizationSet);
        SaveFile("ChudikiSpa", _LocalizationSet);
        SaveFile("ChudikiPor", _LocalizationSet);
        SaveFile("ChudikiGer", _LocalizationSet);
        SaveFile("ChudikiChi", _LocalizationSet);
        SaveFile("ChudikiJap", _LocalizationSet);
        SaveFile("ChudikiItl", _LocalizationSet);
        SaveFile("ChudikiRu", _LocalizationSet);
        SaveFile("ChudikiFrc", _LocalizationSet);
    }

    /// <summary>
    /// Id N returns field N of the first loaded entry, e.g. id 3 gives
    /// ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik3Info. LoadFile must already have
    /// filled the set with at least one entry.
    /// </summary>
    public static string GetTextTiChudikiInfo(int chudikID)
    {
        switch (chudikID)
        {
            case 0:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik0Info;
                }
            case 1:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik1Info;
                }
            case 2:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik2Info;
                }
            case 3:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik3Info;
                }
            case 4:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik4Info;
                }
            case 5:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik5Info;
                }
            case 6:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik6Info;
                }
            case 7:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik7Info;
                }
            case 8:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik8Info;
                }
             case 9:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik9Info;
                }
             case 10:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik10Info;
                }
             case 11:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik11Info;
                }
            case 12:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik12Info;
                }
            case 13:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik13Info;
                }
            case 14:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik14Info;
                }
            case 15:
                {
                    return ChudikiLocalizationSet.ChudikiLocalizationSet[0]._Chudik15Info;
                }


            // Ids outside 0 to 15, including negative ones, return the literal text Error rather
            // than throwing.
            default:
                {
                    return "Error";
                }

        }


    }


}
