/*
 * Keeps player progress in a JSON save file and syncs it with a server, keyed by the stored
 * Facebook ID. Init runs at Start and again on every ReStart. When online and logged in, it loads
 * the local file, asks the server for the save's device ID and time, downloads the server copy
 * when the rules in Download allow, and then InitDone reloads the file, loads localization, starts
 * other managers and fires OnInit. Save writes ProviderValue and PlayerPrefs state to the file,
 * and SaveAndUpload posts it. Upload first checks which device owns the server save and, if
 * another device does, pulls that save and restarts instead. The static inited, langInited and
 * userInfo values are shared through the singleton.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utilities = Helpers.Utilities;
using SimpleJSON;

/// <summary>
/// Load fills only L, E, R1 to R4 and the character list; the notification, reward, debug and
/// language values go to PlayerPrefs or ProviderValue instead, so those fields keep their defaults.
/// </summary>
[System.Serializable]
public class UserInfo
{
	public int L; //Level
	public int E; //Energy
	public int R1; //Res1		
	public int R2; //Res2	
	public int R3; //Сryst	
	public int R4; //Gold

	public string DN; //Daily notification ID
	public string RN; //Reward notification ID
	public string EN; //Energy notification ID

	public string DND; //Daily notification date
	public string RND; //Reward notification date
	public string END; //Energy notification date

	public int LR; //Last reward day
	public string LRT; //Last reward time

	public int DT; //Debug time

	public int LG; //Language ID

	public List<Сharacter> Сharacters = new List<Сharacter>();
}

[System.Serializable]
public class Сharacter
{
	// Current Id
	public int ID;

	// Current Level
	public int L;

	// Is Open
	public bool O;

	public Сharacter()
    {

    }

    public Сharacter(int _id, int _lvl, bool _isActive)
	{
		ID = _id;
		L = _lvl;
		O = _isActive;
	}

	/// <summary>
	/// Parses "level|open" text, e.g. "3|True" gives L 3 and O true; fewer than two parts or
	/// unparsable values throw.
	/// </summary>
	public Сharacter(string _sqlStr, int _id)
    {
		ID = _id;
		string []texts = _sqlStr.Split('|');
		L = int.Parse(texts[0]);
		O = bool.Parse(texts[1]);
    }
}

public class Client : Singleton<Client>
{
	/// <summary>
	/// Each request appends an action number and the Facebook ID: action=2 fetches the save,
	/// action=1 posts it.
	/// </summary>
	public static string uploadURL = "http://203.0.113.10/game/saves.php?";

	public delegate void InitAction();
	public static event InitAction OnInit;

	/// <summary>
	/// Timeout for all three network coroutines, summed from frame times, so a paused or slow game
	/// stretches it.
	/// </summary>
	public float maxDownloadTime = 5f;
	public float uploadSaveInterval = 2f;
	/// <summary>
	/// Starting at MinValue lets the first non-forced upload go at once.
	/// </summary>
	DateTime lastUpload = DateTime.MinValue;

	public static string saveDataPath { get { return Application.persistentDataPath + "/save.dat"; } }

	static bool _inited = false;
	public static bool inited { get { return _inited; } private set { _inited = value; } }

	static bool _langInited = false;
	public static bool langInited { get { return _langInited; } private set { _langInited = value; } }

	static UserInfo _userInfo;
	public static UserInfo userInfo { get { return _userInfo; } private set { _userInfo = value; } }

	// Use this for initialization
	void Start()
	{
		Init();
	}

	/// <summary>
	/// Logged in means a non-empty ID is stored under FB_ID in PlayerPrefs.
	/// </summary>
	private bool FBLoginned { get { return !string.IsNullOrEmpty(FacebookManager.GetID()); } }

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// When true, Download takes the server copy without comparing times; InitDone clears it.
	/// </summary>
	bool loadSaveAfterFBLogin = false;

	/// <summary>
	/// This overload is what FacebookManager subscribes to its login and logout events.
	/// </summary>
	public void ReStart()
    {
		loadSaveAfterFBLogin = true;
		ReStart(false);
    }

	public void ReStart(bool save = false)
	{
		if (save)
        {
			// Saves and force-uploads first, then the parameterless overload sets the login flag
			// and re-enters with save false.
			SaveAndUpload(() => { ReStart(); }, true);
			return;
		}

		ProviderValue.LevelToLoad = "Menu";
		Singleton<LocalNotificationsController>.Instance.ClearAllNotification();

		// Clearing OnInit drops earlier subscribers so only the scene reload runs after this init.
		OnInit = null;
		OnInit += () => 
		{
			ProviderValue.ActionForEnergyNotification();
			SceneManager.LoadScene(0);
		};

		Init();
	}

	void Init()
	{
		// If no save file exists, Load leaves this MinValue in place, so any server time compares
		// later and gets downloaded.
		PlayerPrefs.SetString("SAVE_TIME", DateTime.MinValue.ToString(CultureInfo.InvariantCulture));
		lastUpload = DateTime.MinValue;

		inited = false;
		langInited = false;

		Singleton<AdjustManager>.Instance.Init();

		if (ProviderValue.InternetStatus() && FBLoginned)
        {
			Load();
			Download(InitDone);
		}
        else
        {
			InitDone();
        }
	}

	public void InitDone()
    {
		// Loaded again because Download may have replaced the file since the first Load in Init.
		Load();

		ChudikiLocalizationReedSerialization.LoadFile(ProviderValue.LanguageIdStringForChudicInfo);
		LocalizationReedSerialization.LoadFile(ProviderValue.LanguageIdString);
		langInited = true;

		Singleton<LocalNotificationsController>.Instance.Init();

		FacebookManager.instance.Init();
		DailyRewardManager.init = false;

		// An unfinished session costs one energy and is then closed.
		if (!ProviderValue.GameSessionIsFinished())
        {
			ProviderValue.MinusEnergy (1);
			ProviderValue.StopGameSession();
        }

		// Character 4 is opened once the opened level passes 15.
		if (ProviderValue.GetOpnLvl() > 15 && !ProviderValue.GetInfoOpnChidikOrNot(4))
        {
			ProviderValue.SetOpnChtdik(4);
        }

		if (OnInit != null)
			OnInit();

		// Set only after OnInit handlers have run.
		inited = true;
		loadSaveAfterFBLogin = false;

	}

	public bool Load()
	{
		if (!File.Exists(saveDataPath))
        {
			// With a UID key but no tutorial key only the second default set is applied; otherwise
			// both are. Returns false.
			if (PlayerPrefs.HasKey("UID") && !PlayerPrefs.HasKey("TreeTutorialIsShown"))
            {
				ProviderValue.SetDefaultalues2();
			}
            else
            {
				ProviderValue.SetDefaultalues();
				ProviderValue.SetDefaultalues2();
			}

			PlayerPrefs.Save();
			return false;
        }

		string fileContent = File.ReadAllText(saveDataPath);
		JSONNode json = JSON.Parse(fileContent);

		ProviderValue.LanguageId = json["LG"].AsInt;

		PlayerPrefs.SetString("SAVE_TIME", json["SAVE_TIME"].Value);

		PlayerPrefs.SetString("DAILY_NOTIFICATION", json["DN"].Value);
		PlayerPrefs.SetString("DAILY_NOTIFICATION_DATE", json["DND"].Value);

		PlayerPrefs.SetString("REWARD_NOTIFICATION", json["RN"].Value);
		PlayerPrefs.SetString("REWARD_NOTIFICATION_DATE", json["RND"].Value);

		PlayerPrefs.SetString("ENERGY_NOTIFICATION", json["EN"].Value);
		PlayerPrefs.SetString("ENERGY_NOTIFICATION_DATE", json["END"].Value);

		PlayerPrefs.SetInt("LastReward", json["LR"].AsInt);
		PlayerPrefs.SetString("LastRewardTime", json["LRT"].Value);

		PlayerPrefs.SetInt("DebugTime", json["DT"].AsInt);

		PlayerPrefs.SetInt("TreeTutorialIsShown", json["TUT"].AsInt);

		ProviderValue.Scroll = json["SCROLL"].AsFloat;

		PlayerPrefs.Save();

		// Must match the key written in Save exactly.
		JSONArray jsonCharacters = json["Сharacters"].AsArray;
		List<Сharacter> characters = new List<Сharacter>();

		for (int i = 0; i < jsonCharacters.Count; i++)
		{
			characters.Add(ConvertJsonToСharacter(jsonCharacters[i]));
		}

		Client.userInfo = new UserInfo
		{
			L = json["L"].AsInt,
			E = json["E"].AsInt,
			R1 = json["R1"].AsInt,
			R2 = json["R2"].AsInt,
			R3 = json["R3"].AsInt,
			R4 = json["R4"].AsInt,
			Сharacters = characters,
		};

		ProviderValue.SetBaseValue(Client.userInfo);
		return true;
	}

	public void Save()
	{
		PlayerPrefs.Save();
		Dictionary<string, object> data = new Dictionary<string, object>();
		// Invariant culture so Download can parse it back with DateTime.Parse and the same
		// culture.
		data.Add("SAVE_TIME", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		// Upload compares this device ID with the server's to find a save owned by another device.
		data.Add("ID", SystemInfo.deviceUniqueIdentifier);
		data.Add("L", ProviderValue.GetOpnLvl());
		data.Add("E", ProviderValue.GetEnergy());
		data.Add("R1", ProviderValue.GetRes1());
		data.Add("R2", ProviderValue.GetRes2());
		data.Add("R3", ProviderValue.GetCryst());
		data.Add("R4", ProviderValue.GetGold());
		data.Add("LG", ProviderValue.LanguageId);

		data.Add("DN", ProviderValue.GetNotificationId("DAILY_NOTIFICATION"));
		data.Add("DND", ProviderValue.GetNotificationDate("DAILY_NOTIFICATION"));

		data.Add("RN", ProviderValue.GetNotificationId("REWARD_NOTIFICATION"));
		data.Add("RND", ProviderValue.GetNotificationDate("REWARD_NOTIFICATION"));

		data.Add("EN", ProviderValue.GetNotificationId("ENERGY_NOTIFICATION"));
		data.Add("END", ProviderValue.GetNotificationDate("ENERGY_NOTIFICATION"));

		data.Add("LR", PlayerPrefs.GetInt("LastReward"));
		data.Add("LRT", PlayerPrefs.GetString("LastRewardTime"));

		data.Add("DT", PlayerPrefs.GetInt("DebugTime"));

		data.Add("TUT", PlayerPrefs.GetInt("TreeTutorialIsShown", 0));

		data.Add("SCROLL", ProviderValue.Scroll);

		List<object> сharacters = new List<object>();

		// Always writes 16 characters, ids 0 to 15, whatever count was loaded.
		for (int i = 0; i < 16; i++)
		{
			сharacters.Add(ConvertСharacterToJson(new Сharacter(i, ProviderValue.GetLvlChydik(i), ProviderValue.GetInfoOpnChidikOrNot(i))));
		}

		data.Add("Сharacters", сharacters);

		File.WriteAllText(saveDataPath, Utilities.ConvertToJsonString(data));
	}

	public void RemoveCurrentLocalSave()
	{
		if (File.Exists(saveDataPath))
        {
			File.Delete(saveDataPath);
        }
	}

	void Download(Action callback = null)
	{
		// Without a login the callback runs at once.
		if (!FBLoginned)
        {
			if (callback != null)
				callback();
			return;
        }

		GetServerSaveIdAndTime((id, time) =>
		{
			Action loal_action = callback;

			// Downloads after a login restart, when either time is empty, or when the server time
			// is later; e.g. server time today against a local MinValue downloads. A timed-out
			// check yields null time, so it also downloads.
			if (loadSaveAfterFBLogin || (string.IsNullOrEmpty(time) ||
				string.IsNullOrEmpty(PlayerPrefs.GetString("SAVE_TIME")) || 
				DateTime.Parse(time, CultureInfo.InvariantCulture).CompareTo(DateTime.Parse(PlayerPrefs.GetString("SAVE_TIME"), CultureInfo.InvariantCulture)) > 0 ))
			{
				this.StopCoroutine("DownloadCoroutine");
				this.StartCoroutine(DownloadCoroutine(loal_action));
			}
			else
			{
				if (loal_action != null)
					loal_action();
			}
		});
	}

	/// <summary>
	/// On timeout or error the file stays unchanged, but the callback runs in every case.
	/// </summary>
	IEnumerator DownloadCoroutine(Action callback = null)
	{
		float elapsedTime = 0;

		var url = uploadURL + "action=2" + "&id=" + FacebookManager.GetID();
		WWW download = new WWW(url);
		while (!download.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime > maxDownloadTime)
			{
				download.Dispose();
				if (callback != null)
					callback();
				yield break;
			}
			yield return null;
		}

		if ((download.error == null) && !String.IsNullOrEmpty(download.text))
		{
			File.WriteAllText(saveDataPath, download.text);
		}
		download.Dispose();
		download = null;

		if (callback != null)
			callback();
	}

	public void SaveAndUpload(Action callback = null, bool force = false)
	{
		Save();

		// Saves locally every time; uploads now if forced or more than uploadSaveInterval seconds
		// passed, e.g. 0.5 s after the last upload it waits 1 s and uploads unforced.
		if (force || (DateTime.Now - lastUpload).TotalSeconds > uploadSaveInterval)
		{
			Upload(callback, force);
		}
		else
		{
			Helpers.WaitAndCall(this, 1f, () =>
			{
				Upload(callback);
			});
		}
	}

	void Upload(Action callback = null, bool force = false)
	{
		if (!FBLoginned)
		{
			if (callback != null)
				callback();
			return;
		}

		// Forced uploads skip the device-ownership check.
		if (force)
        {
			this.StopCoroutine("UploadCoroutine");
			this.StartCoroutine(UploadCoroutine(callback));
			lastUpload = DateTime.Now;
			return;
        }

		GetServerSaveIdAndTime((id, time) =>
		{
			// Another device owns the server save: it is downloaded, loaded and saved back with a
			// forced restart; the given callback is not called on this path.
			if (!string.IsNullOrEmpty(id) && id != SystemInfo.deviceUniqueIdentifier)
			{
				Download(() =>
				{
					Load();
					ReStart(true);
				});
			}
			else
			{
				this.StopCoroutine("UploadCoroutine");
				this.StartCoroutine(UploadCoroutine(callback));
				// Marked when the upload starts, not when it finishes.
				lastUpload = DateTime.Now;
			}
		});
	}

	IEnumerator UploadCoroutine(Action callback = null)
	{
		float elapsedTime = 0;
		// Reads the save file through a file URL and posts its bytes as form field data.
		WWW localFile = new WWW("file:///" + saveDataPath);
		yield return localFile;
		if (localFile.error != null)
		{
			localFile.Dispose();
			if (callback != null)
				callback();
			yield break;
		}
		WWWForm postForm = new WWWForm();
		postForm.AddBinaryData("data", localFile.bytes, saveDataPath, "text/plain");
		localFile.Dispose();

		var url = uploadURL + "action=1" + "&id=" + FacebookManager.GetID();
		WWW upload = new WWW(url, postForm);
		while (!upload.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime > maxDownloadTime)
			{
				upload.Dispose();
				if (callback != null)
					callback();
				yield break;
			}
			yield return null;
		}
		upload.Dispose();

		if (callback != null)
			callback();
	}

    void GetServerSaveIdAndTime(Action<string, string> callback = null)
	{
		this.StopCoroutine("DownloadIdAndTimeCoroutine");
		this.StartCoroutine(DownloadIdAndTimeCoroutine(callback));
	}

	/// <summary>
	/// Same action=2 request as DownloadCoroutine but only reads ID and SAVE_TIME; timeout, error
	/// or empty reply give null for both.
	/// </summary>
	IEnumerator DownloadIdAndTimeCoroutine(Action<string, string> callback = null)
	{
		float elapsedTime = 0;

		var url = uploadURL + "action=2" + "&id=" + FacebookManager.GetID();
		WWW download = new WWW(url);
		while (!download.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime > maxDownloadTime)
			{
				download.Dispose();
				if (callback != null)
					callback(null, null);
				yield break;
			}
			yield return null;
		}

		string id = null;
		string time = null;

		if ((download.error == null) && !String.IsNullOrEmpty(download.text))
		{
			JSONNode json = JSON.Parse(download.text);

			id = json["ID"].Value;
			time = json["SAVE_TIME"].Value;
		}
		download.Dispose();
		download = null;

		if (callback != null)
			callback(id, time);
	}

	/// <summary>
	/// Fields use the same short keys ID, L and O that ConvertJsonToСharacter reads.
	/// </summary>
	Dictionary<string, object> ConvertСharacterToJson(Сharacter character)
	{
		Dictionary<string, object> result = new Dictionary<string, object>();

		result.Add("ID", character.ID);
		result.Add("L", character.L);
		result.Add("O", character.O);

		return result;
	}

	Сharacter ConvertJsonToСharacter(JSONNode json)
	{
		return new Сharacter
		{
			ID = json["ID"].AsInt,
			L = json["L"].AsInt,
			O = json["O"].AsBool,
		};
	}
}
