/*
 * Defines the XML shape of one set of interface texts for XmlSerializer. A root element
 * Localization holds a LocalizationSet list, and each Localization item in it carries every text
 * as a string attribute. A file must use the name given in each XmlAttribute, not the field name.
 * Changing one of those strings therefore stops existing files from filling that field, while
 * renaming a field does not. Texts are stored and returned exactly as given, and nothing here
 * loads, saves or checks them.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using ZKWCryptoPlayerPrefs;


/// <summary>
/// The serializer expects the top element to be named Localization, and a document with a
/// differently named root fails to deserialize.
/// </summary>
[XmlRoot("Localization")]
public class LocalizationSetSerialization
{
    /// <summary>
    /// Each Localization element inside LocalizationSet becomes one LocalizationSerialized, and the
    /// list keeps their file order.
    /// </summary>
    [XmlArray("LocalizationSet")]
    [XmlArrayItem("Localization", typeof(LocalizationSerialized))]

    public List<LocalizationSerialized> LocalizationSet = new List<LocalizationSerialized>();

    /// <summary>
    /// XmlSerializer needs this parameterless constructor. Together with the field initializer it
    /// leaves the list empty rather than null, so a file without a LocalizationSet element still
    /// gives an empty list.
    /// </summary>
    public LocalizationSetSerialization()
    {
        LocalizationSet = new List<LocalizationSerialized>();
    }

}



/// <summary>
/// Holds one language's texts. An attribute absent from the file leaves its field null, and the
/// serializer passes over attributes that match no field.
/// </summary>
public class LocalizationSerialized
{

    /// <summary>
    /// The first fourteen fields, up to and including _LangCode, use attribute names that repeat
    /// the field name without its underscore.
    /// </summary>
    [XmlAttribute("TutorialText1")]
    public string _TutorialText1;

    [XmlAttribute("TutorialText2")]
    public string _TutorialText2;


    [XmlAttribute("TutorialText3")]
    public string _TutorialText3;


    [XmlAttribute("Reward")]
    public string _Reward;

    [XmlAttribute("DailyReward")]
    public string _DailyReward;


    [XmlAttribute("YouGotReward")]
    public string _YouGotReward;


    [XmlAttribute("GetIt")]
    public string _GetIt;

    [XmlAttribute("YouCanGetReward")]
    public string _YouCanGetReward;


    [XmlAttribute("ComeBackReward")]
    public string _ComeBackReward;


    [XmlAttribute("Day")]
    public string _Day;

    [XmlAttribute("EnergyNotification")]
    public string _EnergyNotification;


    [XmlAttribute("DailyNotification")]
    public string _DailyNotification;


    [XmlAttribute("RewardNotification")]
    public string _RewardNotification;

    /// <summary>
    /// _LangCode is read like any other text, and nothing in this class ties it to the language a
    /// file is loaded for.
    /// </summary>
    [XmlAttribute("LangCode")]
    public string _LangCode;


    /// <summary>
    /// From here on, the XML names are numbered AttributeName1 to AttributeName88 in field order,
    /// and a file must use these numbered names. Unlike ChudikiLocalizationSerialized, the
    /// numbering here starts at 1.
    /// </summary>
    [XmlAttribute("AttributeName1")]
    public string _Yes;


    [XmlAttribute("AttributeName2")]
    public string _No;

    [XmlAttribute("AttributeName3")]
    public string _Surrender;


    [XmlAttribute("AttributeName4")]
    public string _Go;


    [XmlAttribute("AttributeName5")]
    public string _TryAgain;

    [XmlAttribute("AttributeName6")]
    public string _Continue;


    [XmlAttribute("AttributeName7")]
    public string _Options;


    [XmlAttribute("AttributeName8")]
    public string _YourWin;

    [XmlAttribute("AttributeName9")]
    public string _OutOfSteps;


    [XmlAttribute("AttributeName10")]
    public string _Steps;


    [XmlAttribute("AttributeName11")]
    public string _Task;

    [XmlAttribute("AttributeName12")]
    public string _Language;


    [XmlAttribute("AttributeName13")]
    public string _FollowUs;


    [XmlAttribute("AttributeName14")]
    public string _LoginAndSaveGame;

    [XmlAttribute("AttributeName15")]
    public string _NoInternetConnection;


    [XmlAttribute("AttributeName16")]
    public string _YourReward;


    [XmlAttribute("AttributeName17")]
    public string _LevelIsPassed;

    [XmlAttribute("AttributeName18")]
    public string _LevelIsFailed;


    [XmlAttribute("AttributeName19")]
    public string _GeatherYourTeam;


    [XmlAttribute("AttributeName20")]
    public string _WachVideoAndGetRevard;

    [XmlAttribute("AttributeName21")]
    public string _Upgread;


    [XmlAttribute("AttributeName22")]
    public string _UpgreadAsk;


    [XmlAttribute("AttributeName23")]
    public string _PlusSteps;

    [XmlAttribute("AttributeName24")]
    public string _Pause;


    [XmlAttribute("AttributeName25")]
    public string _FailedTask;


    [XmlAttribute("AttributeName26")]
    public string _ArYouShure;

    [XmlAttribute("AttributeName27")]
    public string _Ok;


    /// <summary>
    /// _Train1_1 to _Train1_3 take AttributeName28 to AttributeName30.
    /// </summary>
    [XmlAttribute("AttributeName28")]
    public string _Train1_1;


    [XmlAttribute("AttributeName29")]
    public string _Train1_2;

    [XmlAttribute("AttributeName30")]
    public string _Train1_3;


    [XmlAttribute("AttributeName31")]
    public string _CrystalConvertWindow;


    [XmlAttribute("AttributeName32")]
    public string _GoldShop;

    [XmlAttribute("AttributeName33")]
    public string _LoadSave;


    [XmlAttribute("AttributeName34")]
    public string _Lang;


    [XmlAttribute("AttributeName35")]
    public string _StarterKit;

    [XmlAttribute("AttributeName36")]
    public string _LevelTask;


    [XmlAttribute("AttributeName37")]
    public string _Defeat;


    [XmlAttribute("AttributeName38")]
    public string _Collect;

    [XmlAttribute("AttributeName39")]
    public string _New;


    /// <summary>
    /// The four _ComicsPart texts are AttributeName40 to AttributeName43.
    /// </summary>
    [XmlAttribute("AttributeName40")]
    public string _ComicsPart1;


    [XmlAttribute("AttributeName41")]
    public string _ComicsPart2;

    [XmlAttribute("AttributeName42")]
    public string _ComicsPart3;


    [XmlAttribute("AttributeName43")]
    public string _ComicsPart4;


    [XmlAttribute("AttributeName44")]
    public string _Loading;

    [XmlAttribute("AttributeName45")]
    public string _PleaseWait;


    [XmlAttribute("AttributeName46")]
    public string _FirstLogin;


    /// <summary>
    /// _Hint1 to _Hint11 map to AttributeName47 to AttributeName57, so hint n is AttributeName(46 +
    /// n). For example, _Hint4 is AttributeName50.
    /// </summary>
    [XmlAttribute("AttributeName47")]
    public string _Hint1;

    [XmlAttribute("AttributeName48")]
    public string _Hint2;


    [XmlAttribute("AttributeName49")]
    public string _Hint3;


    [XmlAttribute("AttributeName50")]
    public string _Hint4;

    [XmlAttribute("AttributeName51")]
    public string _Hint5;


    [XmlAttribute("AttributeName52")]
    public string _Hint6;


    [XmlAttribute("AttributeName53")]
    public string _Hint7;

    [XmlAttribute("AttributeName54")]
    public string _Hint8;


    [XmlAttribute("AttributeName55")]
    public string _Hint9;


    [XmlAttribute("AttributeName56")]
    public string _Hint10;

    [XmlAttribute("AttributeName57")]
    public string _Hint11;


    /// <summary>
    /// These _Train fields take AttributeName58 to AttributeName64 in field order, not in suffix
    /// order, so _Train17_2 comes after _Train21_1 at AttributeName64.
    /// </summary>
    [XmlAttribute("AttributeName58")]
    public string _Train2_1;


    [XmlAttribute("AttributeName59")]
    public string _Train4_1;

    [XmlAttribute("AttributeName60")]
    public string _Train6_1;


    [XmlAttribute("AttributeName61")]
    public string _Train15_1;


    [XmlAttribute("AttributeName62")]
    public string _Train17_1;

    [XmlAttribute("AttributeName63")]
    public string _Train21_1;


    [XmlAttribute("AttributeName64")]
    public string _Train17_2;


    [XmlAttribute("AttributeName65")]
    public string _BackToMap;

    [XmlAttribute("AttributeName66")]
    public string _Connected;


    [XmlAttribute("AttributeName67")]
    public string _ChUser;


    [XmlAttribute("AttributeName68")]
    public string _RefreshSave;

    [XmlAttribute("AttributeName69")]
    public string _UploadNewSave;


    [XmlAttribute("AttributeName70")]
    public string _AndOneMoreSeconds;


    [XmlAttribute("AttributeName71")]
    public string _LoadLevel;

    [XmlAttribute("AttributeName72")]
    public string _EnergyShop;


    [XmlAttribute("AttributeName73")]
    public string _AskVote;


    [XmlAttribute("AttributeName74")]
    public string _ProposVote;

    [XmlAttribute("AttributeName75")]
    public string _AskVoteLeater;


    [XmlAttribute("AttributeName76")]
    public string _AskVoteNow;


    [XmlAttribute("AttributeName77")]
    public string _AskVoteNo;
    [XmlAttribute("AttributeName78")]
    public string _Level;


    [XmlAttribute("AttributeName79")]
    public string _Skip;
    [XmlAttribute("AttributeName80")]
    public string _FbConnected;


    [XmlAttribute("AttributeName81")]
    public string _FbNoInternetConnection;


    [XmlAttribute("AttributeName82")]
    public string _SancskForPurchase;
    [XmlAttribute("AttributeName83")]
    public string _PurchaseIsFailder;


    [XmlAttribute("AttributeName84")]
    public string _Soon;


    [XmlAttribute("AttributeName85")]
    public string _ExitFromFb;
    /// <summary>
    /// _PurchaseFail1 to _PurchaseFail3 end the set at AttributeName86 to AttributeName88. A new
    /// text needs a name not used above, because two members with the same attribute name make
    /// XmlSerializer throw when it is constructed for this type.
    /// </summary>
    [XmlAttribute("AttributeName86")]
    public string _PurchaseFail1;


    [XmlAttribute("AttributeName87")]
    public string _PurchaseFail2;


    [XmlAttribute("AttributeName88")]
    public string _PurchaseFail3;

}
