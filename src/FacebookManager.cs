/*
 * Keeps one persistent Facebook login helper and runs login as a chain of steps counted by the
 * static loginStep. Login starts at -1; each OnEndLoginStep raises it, so step 0 asks for
 * public_profile, LoginCallback advances to step 1 which reads /me, and SaveID advances to step 2
 * which marks login complete, tracks an Adjust event and fires OnLogin. The ID stored in FB_ID is
 * what Client reads through GetID. The button methods subscribe Client.ReStart to the login or
 * logout event just before acting.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour
{

	[Serializable]
	public class User
	{
		public string name;
		public string id;
	}

	static int loginStep = 0;
	public static bool loginCompleted = false;

	public delegate void InitAction();
	public static event InitAction OnInit;

	public delegate void LoginAction();
	public static event LoginAction OnLogin;

	public delegate void LogoutAction();
	public static event LogoutAction OnLogout;

	public static FacebookManager instance { get; private set; }
	void Awake()
	{
		// The first instance survives scene loads; later copies destroy themselves.
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	public void Init()
	{
		if (!FB.IsInitialized)
			FB.Init(onEndInit);
	}

	void onEndInit()
	{
		FB.ActivateApp();

		if (OnInit != null)
			OnInit();
	}

	public void LoginButton()
	{
		// Removing before adding keeps exactly one subscription, however often the button is
		// pressed.
		OnLogin -= Client.Instance.ReStart; //hack
		OnLogin += Client.Instance.ReStart;

		if (FB.IsInitialized)
		{
			Login();
		}
		else
		{
			// Cleared so only LoginNow runs once initialization ends.
			OnInit = null;
			OnInit += LoginNow;
			FB.Init(onEndInit);
		}
	}

	public void LogoutButton()
    {
		OnLogout -= Client.Instance.ReStart; //hack
		OnLogout += Client.Instance.ReStart;
		Logout();
	}

	void LoginNow()
    {
		Login();
	}

	void Login(int _loginStep = -1)
	{
		// Does nothing once a login has completed until Logout clears the flag.
		if (!loginCompleted)
		{
			loginStep = _loginStep;
			OnEndLoginStep();
		}
	}

	public void Logout()
	{
		if (FB.IsLoggedIn)
            FB.LogOut();

		//hack
		PlayerPrefs.DeleteKey("FB");
		PlayerPrefs.DeleteKey("FB_ID");

		FacebookManager.loginCompleted = false;

		if (OnLogout != null)
			OnLogout();

		// Unsubscribed after firing so only a button-started logout restarts the client.
		OnLogout -= Client.Instance.ReStart; //hack
	}

	static void OnEndLoginStep(object _data = null)
	{
		loginStep++;

		switch (loginStep)
		{
			case 0:
				List<string> perms = new List<string>() { "public_profile" };
				FB.LogInWithReadPermissions(perms, LoginCallback);
				break;

			case 1:
				FB.API("/me", HttpMethod.GET, SaveID);
				break;

			case 2:
				loginCompleted = true;

				var aev = new com.adjust.sdk.AdjustEvent("YOUR_ADJUST_EVENT_TOKEN");

				com.adjust.sdk.Adjust.trackEvent(aev);

				if (OnLogin != null)
					OnLogin();

				// Unsubscribed after firing so later logins do not restart unless started from the
				// button.
				OnLogin -= Client.Instance.ReStart; //hack

				break;
		}
	}

	static void LoginCallback(ILoginResult result)
	{
		// A failed or cancelled login stops the chain at step 0.
		if ((result.Error == null) && !result.Cancelled)
		{
			PlayerPrefs.SetInt("FB", 1);

			OnEndLoginStep();
		}
	}

	static void SaveID(IGraphResult result)
	{
		// The ID is stored only when parsing yields one, but the chain advances either way.
		if (result != null && result.RawResult != string.Empty && FBParseUser(result.RawResult) != null && FBParseUser(result.RawResult).id != null)
		{
			PlayerPrefs.SetString("FB_ID", FBParseUser(result.RawResult).id);
		}

		OnEndLoginStep();
	}

	public static string GetID()
	{
		// Null when no ID is stored, which Client treats as not logged in.
		return PlayerPrefs.GetString("FB_ID", null);
	}

	static User FBParseUser(string userStr)
	{
		return JsonUtility.FromJson<User>(userStr);
	}
}
