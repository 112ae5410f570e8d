/*
 * Loads, builds and saves localized UI strings as XML and answers text lookups by key. LoadFile
 * deserializes a TextAsset found through Resources into the shared static LocalizationSet, while
 * GetAndLoadFile runs the same steps but hands the result back without touching that field.
 * CreateNew fills an English set in code and passes it to SaveFile, which writes it under the
 * Resources folder where LoadFile can later find it by the same name. GetNeedTextToUI reads only
 * the first entry of the loaded set, so LoadFile has to run before any lookup.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


using System.Collections.Generic;

/// <summary>
/// Static, so one loaded language is shared by every caller; loading another file replaces the
/// texts for all later lookups.
/// </summary>
public static class LocalizationReedSerialization{


	/// <summary>
	/// Holds the result of the last successful LoadFile; null before the first load and also after
	/// a load whose deserialization throws, because LoadFile clears it before deserializing.
	/// </summary>
	public static LocalizationSetSerialization LocalizationSet;
	private static Dictionary<string, int> _NamesDictionary;



	/// <summary>
	/// _name is a Resources path without extension, e.g. "Eng" for the Eng.xml that SaveFile
	/// writes. If no TextAsset has that name, Resources.Load returns null and reading its text
	/// throws NullReferenceException before LocalizationSet is touched.
	/// </summary>
	public static void LoadFile(string _name){
		XmlDocument doc = new XmlDocument();
		UnityEngine.TextAsset textAsset = new UnityEngine.TextAsset();
		textAsset = (UnityEngine.TextAsset)UnityEngine.Resources.Load (_name, typeof(UnityEngine.TextAsset));
		// Malformed XML makes LoadXml throw XmlException, again before the shared field changes.
		doc.LoadXml(textAsset.text);
		XmlSerializer reader = new XmlSerializer(typeof(LocalizationSetSerialization));
		// Index 1 skips the first child node of the document. The code expects the root element
		// there, as when an XML declaration precedes it. A file without that leading node would
		// give the wrong node or an out-of-range error.
		XmlReader ItemReader = new XmlNodeReader (doc.ChildNodes[1]);
		// Clearing first means a Deserialize that throws leaves LocalizationSet null instead of
		// keeping the previous language.
		LocalizationSet = null;
		LocalizationSet = (LocalizationSetSerialization) reader.Deserialize (ItemReader);
	}



	/// <summary>
	/// Same parsing rules as LoadFile, but the set is only returned. A caller can read another
	/// language this way while the UI keeps using the shared one.
	/// </summary>
	public static LocalizationSetSerialization GetAndLoadFile(string _name){
		XmlDocument doc = new XmlDocument();
		UnityEngine.TextAsset textAsset = new UnityEngine.TextAsset();
		textAsset = (UnityEngine.TextAsset)UnityEngine.Resources.Load (_name, typeof(UnityEngine.TextAsset));
		doc.LoadXml(textAsset.text);
		XmlSerializer reader = new XmlSerializer(typeof(LocalizationSetSerialization));
		XmlReader ItemReader = new XmlNodeReader (doc.ChildNodes[1]);
		return (LocalizationSetSerialization) reader.Deserialize (ItemReader);
	}




	/// <summary>
	/// The target path is Application.dataPath + "/Resources/" + saveAs + ".xml", e.g. saveAs "Eng"
	/// gives .../Resources/Eng.xml. FileMode.Create overwrites an existing file of that name. In
	/// the editor, dataPath is the project's Assets folder.
	/// </summary>
	public static void SaveFile(string saveAs, LocalizationSetSerialization LocalizationSet){
		XmlSerializer writer = new XmlSerializer (typeof(LocalizationSetSerialization));
		FileStream file = new FileStream (UnityEngine.Application.dataPath + "/Resources/" + saveAs + ".xml" , FileMode.Create);
		writer.Serialize(file, LocalizationSet);
		file.Close();

	}



	/// <summary>
	/// Only the exact, case-sensitive name "Eng" builds and saves a set; "eng" or any other name
	/// returns without writing anything.
	/// </summary>
	public static void CreateNew(string LocalizationName){
		if (LocalizationName == "Eng") {
			LocalizationSetSerialization TempLesson = new LocalizationSetSerialization ();
			// One LocalizationSerialized carries every string of the language. Lookups read entry
			// 0 of the list, so this object is what GetNeedTextToUI serves after the file is
			// reloaded.
			LocalizationSerialized Lesson1_task1 = new LocalizationSerialized ();
			Lesson1_task1._Yes = "Yes";
			Lesson1_task1._No = "No";
			Lesson1_task1._Surrender = "Surrender";
			Lesson1_task1._Go = "Go!";
			Lesson1_task1._TryAgain = "Try Again";
			Lesson1_task1._Continue = "Continue";
			Lesson1_task1._Options = "Options";
			Lesson1_task1._YourWin = "You Won!";
			Lesson1_task1._OutOfSteps = "Out of Steps";
			Lesson1_task1._Steps = "Steps:";
			Lesson1_task1._Task = "Task:";
			Lesson1_task1._Language = "English";
			Lesson1_task1._FollowUs = "Support Us!";
			Lesson1_task1._LoginAndSaveGame = "Login and Save your game online!";
			Lesson1_task1._NoInternetConnection = "No Internet Connection";
			Lesson1_task1._YourReward = "Get your Reward!";
			Lesson1_task1._LevelIsPassed = "Level is Passed";
			Lesson1_task1._LevelIsFailed = "Level is Failed";
			Lesson1_task1._GeatherYourTeam = "Geather your Team!!!";
			Lesson1_task1._WachVideoAndGetRevard = "Wach video and Get Reward!";
			Lesson1_task1._Upgread = "Upgrade!";
			Lesson1_task1._UpgreadAsk = "Upgrade?";
			// "+5 Steps" is display text only; nothing in this method changes a step count.
			Lesson1_task1._PlusSteps = "+5 Steps";
			Lesson1_task1._Pause = "Pause";
			Lesson1_task1._FailedTask = "failed task:";
			Lesson1_task1._ArYouShure = "Are you Sure?";
			Lesson1_task1._Ok = "Ok";
			Lesson1_task1._LevelTask = "Level Task:";
			Lesson1_task1._Defeat = "Defeat:";
			Lesson1_task1._Collect = "Collect:";
			Lesson1_task1._New = "New!";
			Lesson1_task1._CrystalConvertWindow = "Crystal Conversion Window";
			Lesson1_task1._GoldShop = "Gold Shop";
			Lesson1_task1._LoadSave = "Load Saved Version";
			Lesson1_task1._Lang = "Language";
			Lesson1_task1._StarterKit = "Starter Kit";
			// ComicsPart1 to ComicsPart4 are read back through keys AtName40 to AtName43, in that
			// order.
			Lesson1_task1._ComicsPart1 = "Little fluffies lived together happily in the lend from their Hometree in the green forest to secret caves...";
			Lesson1_task1._ComicsPart2 = "until evil Zluki came into their world from the portal...";
			Lesson1_task1._ComicsPart3 = "... monster Zluki came from the portal and caught almost all Fluffies...";
			Lesson1_task1._ComicsPart4 = "the last brave soul started a dangerous journey to save his friends";
			Lesson1_task1._Loading = "Loading...";
			Lesson1_task1._PleaseWait = "Please wait...";
			Lesson1_task1._FirstLogin = "First log in to Your Facebook account";
			Lesson1_task1._Hint1 = "Do not forget to improve your heroes in their cabinet";
			Lesson1_task1._Hint2 = "If you save the network via Facebook account then you can continue the game even on another device";
			Lesson1_task1._Hint3 = "It is not always necessary to defeat Zluki to complete the level task";
			Lesson1_task1._Hint4 = "You don't have enough resources! Collect mushrooms on the playing field and get them!";
			Lesson1_task1._Hint5 = "The longest row is not always the best solution";
			Lesson1_task1._Hint6 = "Do not forget about level task!";
			Lesson1_task1._Hint7 = "Zluki use their abilities in just a few steps!";
			Lesson1_task1._Hint8 = "Zluki activate their abilities after you gather mushrooms on the playing field";
			Lesson1_task1._Hint9 = "You can always increase the level Fluffies with crystals";
			Lesson1_task1._Hint10 = "After every five levels the power of a Fluffy bomb increases";
			Lesson1_task1._Hint11 = "Bombs are very useful and powerful, and can also blow up each other!";
			// Tutorial texts are reached through AtName28 to AtName30 and AtName58 to AtName64,
			// not through keys that follow their names.
			Lesson1_task1._Train1_1 = "Hi, I think you're just beginning your journey? Come on, I'll show you around. Gather fruits as shown in the screen.";
			Lesson1_task1._Train1_2 = "Well, you're making progress! Let's do it once more";
			Lesson1_task1._Train1_3 = "Well, now the last task is left to complete the level. It's in the upper left corner";
			Lesson1_task1._Train2_1 = "When you have collected enough fruits your Fluffy throws a bomb on the playing field, it can be very useful, collect a row of fruits containing a bomb";
			Lesson1_task1._Train4_1 = "And here's your first Zluki! Collect all the mushrooms, the power of Zluki increases but you will receive an award! But be careful with this, Zluki will start to heal itself!";
			Lesson1_task1._Train6_1 = "Some obstacles on the playing field are quite fragile Break them!";
			Lesson1_task1._Train15_1 = "Oh no! This Zluki is protected from one of the fruits, it doesn't damage him, collect these fruits to see how it works";
			Lesson1_task1._Train17_1 = "Now you have a new bomb, it is not like the others! Collect fruits as shown on the screen and you'll see how it works";
			Lesson1_task1._Train17_2 = "And one more - you cannot select this bomb as first element in your row!";
			Lesson1_task1._Train21_1 = "Some Zluki are sensitive to some fruits and and get more damage from them. This is shown by a small icon above Zluki. Collect fruit as shown in the screen, in order to defeat the monster faster!";
			Lesson1_task1._BackToMap = "Back to the Map";
			Lesson1_task1._Connected = "Connecting...";
			Lesson1_task1._ChUser = "User verification...";
			Lesson1_task1._RefreshSave = "Saving the progress...";
			Lesson1_task1._UploadNewSave = "Uploading saved version...";
			Lesson1_task1._AndOneMoreSeconds = "And one more second...";
			// Fields that GetNeedTextToUI reads, such as _TutorialText1, _Reward, _EnergyShop or
			// _PurchaseFail1, get no value here. A file made by CreateNew holds whatever those
			// fields start with.
			Lesson1_task1._LoadLevel = "Loading level...";
			TempLesson.LocalizationSet.Add (Lesson1_task1);
			// Saved under the language name, so LoadFile("Eng") reads this set back.
			SaveFile (LocalizationName, TempLesson);
		} else {
			// Any name other than "Eng" ends here with no file created.
			return;
		}
	}

	/// <summary>
	/// Maps a key to one field of entry 0 of the loaded set. There are two key families:
	/// descriptive names like "Reward" or "LangCode", and numbered keys "AtName1" to "AtName88". An
	/// unknown key returns the literal "Eror" instead of throwing, so a mistyped key shows on
	/// screen. A null LocalizationSet or an empty list throws.
	/// </summary>
	public static string GetNeedTextToUI(string currUiText){
		// Keys must match exactly, including case; "atname1" falls to the default branch.
		switch (currUiText) {
		case "TutorialText1":
			return LocalizationSet.LocalizationSet [0]._TutorialText1;
		case "TutorialText2":
			return LocalizationSet.LocalizationSet [0]._TutorialText2;
		case "TutorialText3":
			return LocalizationSet.LocalizationSet [0]._TutorialText3;
		case "Reward":
			return LocalizationSet.LocalizationSet [0]._Reward;
		case "DailyReward":
			return LocalizationSet.LocalizationSet [0]._DailyReward;
		case "YouGotReward":
			return LocalizationSet.LocalizationSet [0]._YouGotReward;
		case "GetIt":
			return LocalizationSet.LocalizationSet [0]._GetIt;
		case "YouCanGetReward":
			return LocalizationSet.LocalizationSet [0]._YouCanGetReward;
		case "ComeBackReward":
			return LocalizationSet.LocalizationSet [0]._ComeBackReward;
		case "Day":
			return LocalizationSet.LocalizationSet [0]._Day;
		case "EnergyNotification":
			return LocalizationSet.LocalizationSet [0]._EnergyNotification;
		case "DailyNotification":
			return LocalizationSet.LocalizationSet [0]._DailyNotification;
		case "RewardNotification":
			return LocalizationSet.LocalizationSet [0]._RewardNotification;
		case "LangCode":
			return LocalizationSet.LocalizationSet [0]._LangCode;
		// AtName1 (_Yes) to AtName27 (_Ok) follow the order CreateNew assigns fields. After that
		// the numbering is set case by case.
		case "AtName1":
			return LocalizationSet.LocalizationSet [0]._Yes;
		case "AtName2":
			return LocalizationSet.LocalizationSet [0]._No;
		case "AtName3":
			return LocalizationSet.LocalizationSet [0]._Surrender;
		case "AtName4":
			return LocalizationSet.LocalizationSet [0]._Go;
		case "AtName5":
			return LocalizationSet.LocalizationSet [0]._TryAgain;
		case "AtName6":
			return LocalizationSet.LocalizationSet [0]._Continue;
		case "AtName7":
			return LocalizationSet.LocalizationSet [0]._Options;
		case "AtName8":
			return LocalizationSet.LocalizationSet [0]._YourWin;
		case "AtName9":
			return LocalizationSet.LocalizationSet [0]._OutOfSteps;
		case "AtName10":
			return LocalizationSet.LocalizationSet [0]._Steps;
		case "AtName11":
			return LocalizationSet.LocalizationSet [0]._Task;
		case "AtName12":
			return LocalizationSet.LocalizationSet [0]._Language;
		case "AtName13":
			return LocalizationSet.LocalizationSet [0]._FollowUs;
		case "AtName14":
			return LocalizationSet.LocalizationSet [0]._LoginAndSaveGame;
		case "AtName15":
			return LocalizationSet.LocalizationSet [0]._NoInternetConnection;
		case "AtName16":
			return LocalizationSet.LocalizationSet [0]._YourReward;
		case "AtName17":
			return LocalizationSet.LocalizationSet [0]._LevelIsPassed;
		case "AtName18":
			return LocalizationSet.LocalizationSet [0]._LevelIsFailed;
		case "AtName19":
			return LocalizationSet.LocalizationSet [0]._GeatherYourTeam;
		case "AtName20":
			return LocalizationSet.LocalizationSet [0]._WachVideoAndGetRevard;
		case "AtName21":
			return LocalizationSet.LocalizationSet [0]._Upgread;
		case "AtName22":
			return LocalizationSet.LocalizationSet [0]._UpgreadAsk;
		case "AtName23":
			return LocalizationSet.LocalizationSet [0]._PlusSteps;
		case "AtName24":
			return LocalizationSet.LocalizationSet [0]._Pause;
		case "AtName25":
			return LocalizationSet.LocalizationSet [0]._FailedTask;
		case "AtName26":
			return LocalizationSet.LocalizationSet [0]._ArYouShure;
		case "AtName27":
			return LocalizationSet.LocalizationSet [0]._Ok;
		// Example: a label whose stored key is "AtName28" shows _Train1_1, the first tutorial
		// line, not _LevelTask.
		case "AtName28":
			return LocalizationSet.LocalizationSet [0]._Train1_1;
		case "AtName29":
			return LocalizationSet.LocalizationSet [0]._Train1_2;
		case "AtName30":
			return LocalizationSet.LocalizationSet [0]._Train1_3;
		case "AtName31":
			return LocalizationSet.LocalizationSet [0]._CrystalConvertWindow;
		case "AtName32":
			return LocalizationSet.LocalizationSet [0]._GoldShop;
		case "AtName33":
			return LocalizationSet.LocalizationSet [0]._LoadSave;
		case "AtName34":
			return LocalizationSet.LocalizationSet [0]._Lang;
		case "AtName35":
			return LocalizationSet.LocalizationSet [0]._StarterKit;
		case "AtName36":
			return LocalizationSet.LocalizationSet [0]._LevelTask;
		case "AtName37":
			return LocalizationSet.LocalizationSet [0]._Defeat;
		case "AtName38":
			return LocalizationSet.LocalizationSet [0]._Collect;
		case "AtName39":
			return LocalizationSet.LocalizationSet [0]._New;
		case "AtName40":
			return LocalizationSet.LocalizationSet [0]._ComicsPart1;
		case "AtName41":
			return LocalizationSet.LocalizationSet [0]._ComicsPart2;
		case "AtName42":
			return LocalizationSet.LocalizationSet [0]._ComicsPart3;
		case "AtName43":
			return LocalizationSet.LocalizationSet [0]._ComicsPart4;
		case "AtName44":
			return LocalizationSet.LocalizationSet [0]._Loading;
		case "AtName45":
			return LocalizationSet.LocalizationSet [0]._PleaseWait;
		case "AtName46":
			return LocalizationSet.LocalizationSet [0]._FirstLogin;
		case "AtName47":
			return LocalizationSet.LocalizationSet [0]._Hint1;
		case "AtName48":
			return LocalizationSet.LocalizationSet [0]._Hint2;
		case "AtName49":
			return LocalizationSet.LocalizationSet [0]._Hint3;
		case "AtName50":
			return LocalizationSet.LocalizationSet [0]._Hint4;
		case "AtName51":
			return LocalizationSet.LocalizationSet [0]._Hint5;
		case "AtName52":
			return LocalizationSet.LocalizationSet [0]._Hint6;
		case "AtName53":
			return LocalizationSet.LocalizationSet [0]._Hint7;
		case "AtName54":
			return LocalizationSet.LocalizationSet [0]._Hint8;
		case "AtName55":
			return LocalizationSet.LocalizationSet [0]._Hint9;
		case "AtName56":
			return LocalizationSet.LocalizationSet [0]._Hint10;
		case "AtName57":
			return LocalizationSet.LocalizationSet [0]._Hint11;
		case "AtName58":
			return LocalizationSet.LocalizationSet [0]._Train2_1;
		case "AtName59":
			return LocalizationSet.LocalizationSet [0]._Train4_1;
		case "AtName60":
			return LocalizationSet.LocalizationSet [0]._Train6_1;
		case "AtName61":
			return LocalizationSet.LocalizationSet [0]._Train15_1;
		case "AtName62":
			return LocalizationSet.LocalizationSet [0]._Train17_1;
		case "AtName63":
			return LocalizationSet.LocalizationSet [0]._Train21_1;
		// AtName64 maps to _Train17_2 even though AtName63 is _Train21_1. Each number is bound
		// only by its case here, so renumbering a case changes what every label using that key
		// displays.
		case "AtName64":
			return LocalizationSet.LocalizationSet [0]._Train17_2;
		case "AtName65":
			return LocalizationSet.LocalizationSet [0]._BackToMap;
		case "AtName66":
			return LocalizationSet.LocalizationSet [0]._Connected;
		case "AtName67":
			return LocalizationSet.LocalizationSet [0]._ChUser;
		case "AtName68":
			return LocalizationSet.LocalizationSet [0]._RefreshSave;
		case "AtName69":
			return LocalizationSet.LocalizationSet [0]._UploadNewSave;
		case "AtName70":
			return LocalizationSet.LocalizationSet [0]._AndOneMoreSeconds;
		case "AtName71":
			return LocalizationSet.LocalizationSet [0]._LoadLevel;
		case "AtName72":
			return LocalizationSet.LocalizationSet [0]._EnergyShop;
		case "AtName73":
			return LocalizationSet.LocalizationSet [0]._AskVote;
		case "AtName74":
			return LocalizationSet.LocalizationSet [0]._ProposVote;
		case "AtName75":
			return LocalizationSet.LocalizationSet [0]._AskVoteLeater;
		case "AtName76":
			return LocalizationSet.LocalizationSet [0]._AskVoteNow;
		case "AtName77":
			return LocalizationSet.LocalizationSet [0]._AskVoteNo;
		case "AtName78":
			return LocalizationSet.LocalizationSet [0]._Level;
		case "AtName79":
			return LocalizationSet.LocalizationSet [0]._Skip;
		case "AtName80":
			return LocalizationSet.LocalizationSet [0]._FbConnected;
		case "AtName81":
			return LocalizationSet.LocalizationSet [0]._FbNoInternetConnection;
		case "AtName82":
			return LocalizationSet.LocalizationSet [0]._SancskForPurchase;
		case "AtName83":
			return LocalizationSet.LocalizationSet [0]._PurchaseIsFailder;
		case "AtName84":
			return LocalizationSet.LocalizationSet [0]._Soon;
		// MapLvlBtn uses this key to caption its "Soon" overlay.
		case "AtName85":
			return LocalizationSet.LocalizationSet [0]._ExitFromFb;
		case "AtName86":
			return LocalizationSet.LocalizationSet [0]._PurchaseFail1;
		case "AtName87":
			return LocalizationSet.LocalizationSet [0]._PurchaseFail2;
		case "AtName88":
			return LocalizationSet.LocalizationSet [0]._PurchaseFail3;
		// Reached by any key not listed above, including an empty string.
		default:
			return "Eror";

		}

	}






}
