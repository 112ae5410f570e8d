/*
 * Starts the Adjust SDK in the production environment with verbose logging sent to the Unity
 * console, and registers an empty event-success callback.
 */
using System.Collections.Generic;
using UnityEngine;
using com.adjust.sdk;

public class AdjustManager  : Singleton<AdjustManager> {

	private List<AdjustEvent> events = new List<AdjustEvent>();

	// Use this for initialization
	public void Init()
	{
			string appToken = string.Empty;	

			
			appToken = "YOUR_ADJUST_APP_TOKEN";
			
			
			var adjustConfig = new AdjustConfig (appToken, AdjustEnvironment.Production, true);
			adjustConfig.setLogLevel (AdjustLogLevel.Verbose);	

			adjustConfig.setEventSuccessDelegate(EventSuccessCallback, "Adjust");
			adjustConfig.setLogDelegate((string msg) => {
				Debug.Log(msg);
			});

			Adjust.start (adjustConfig);
	}

    /// <summary>
    /// Registered in Init as the success delegate; its empty body ignores each tracked-event
    /// result.
    /// </summary>
    public void EventSuccessCallback(AdjustEventSuccess eventSuccessData)
    {
    }
}
