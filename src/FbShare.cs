/*
 * Posts a Facebook feed share and records an Adjust event when the share call reports back. With
 * no internet it shows the offline panel instead. If the SDK is initialized but no one is logged
 * in, ShareNew waits on FacebookManager.OnLogin and the login flow starts.
 */
using System.Linq;
using UnityEngine;
using com.adjust.sdk;
using Facebook.Unity;
using UnityEngine.UI;

public class FbShare : MonoBehaviour {

    public void TryShare()
    {
        if (ProviderValue.InternetStatus())
        {
          
            if (FB.IsInitialized){
                if (FB.IsLoggedIn)
                {
                    ShareNew();

                }
                else
                {
                    // The handler is removed before it is added, so repeated taps leave only one
                    // subscription and a single login posts only one share.
                    FacebookManager.OnLogin -= ShareNew;
                    FacebookManager.OnLogin += ShareNew;
                    FacebookManager.instance.LoginButton();
                }
            }
            else
            {
                Debug.LogError("Fb dont init!");
            }

        }
        else
        {
            // The object tagged InternetOfflinePanel under this button's root is shown; it is
            // looked up among inactive objects too, since it is hidden until needed.
            transform.root.GetComponentsInChildren<Transform>(true).First(t => t.CompareTag("InternetOfflinePanel")).gameObject.SetActive(true);
        }
        

        
    }

    void OnDestroy()
    {
        // OnLogin is static and may outlive this component, so the handler is removed here.
        FacebookManager.OnLogin -= ShareNew;
    }

    void ShareNew()
    {
        // Unsubscribing here keeps a later login from posting the share again.
        FacebookManager.OnLogin -= ShareNew;
        string linkAdd = "http://www.game-site.example/";

        FB.FeedShare(string.Empty,new System.Uri(linkAdd), "Fluffland Adventum", "I like this game!", "More about the game you can find here", null, string.Empty,GetFbCallbcakAfterLoginAndShare);
    }

    void GetFbCallbcakAfterLoginAndShare(Facebook.Unity.IShareResult result)
    {
        // The event is recorded for every result, including a cancelled or failed share, because
        // the result is never read.
        AdjustEvent adjustEv = new AdjustEvent("ADJUST_EVENT_TOKEN");
        Adjust.trackEvent(adjustEv);
    }


}
