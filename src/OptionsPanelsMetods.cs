/*
 * Drives a settings or language panel: it shows mute crosses from ProviderValue's sound and music
 * flags, rewrites its Text labels from localization keys, and shows the Facebook login state. The
 * original text of every entry in myTexts is captured once as its key in myTextString, and each
 * ChangeText replaces the label with GetNeedTextToUI of that key. A language change writes
 * ProviderValue.LanguageId before the canvas LocalizationUI and the ShopManager refresh, and
 * closing an options or language panel hands control back to ShopManager.CallOptionsPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;

// класс, содержащий методы для панелей(настроек и переключения языков)
public class OptionsPanelsMetods : MonoBehaviour
{
    /// <summary>
    /// Reads activeSelf, so it is true whenever this object itself is enabled, even if a parent is
    /// inactive.
    /// </summary>
    public bool IallreadyOpn { get { return this.gameObject.activeSelf; } }

    public GameObject KrestiaAudio, KrestikMusic, InfoBtn;

    // Какой тип панели отвечает за този объект
    public TypePanel myType;

    //ссылка на menu manager
    public ShopManager myManager;

    public Transform memberPatentTransform;

    public AudioControl myAudioControl;

    public LocalizationUI myLocalizator;

    //ссылка на содержимое Log-Out
    public Text LoginToFbText;

    // Панель log Out
    public GameObject FblogOutPanel;

    // список текстов склонений, которые необходимо затрону при смене языка
    public List<Text> myTexts = new List<Text>();
    /// <summary>
    /// Parallel to myTexts by index; it must be filled before any label is translated, or
    /// translated text would become the key.
    /// </summary>
    private List<string> myTextString = new List<string>();

    // строка под кнопку с информентором
    private string infostring = string.Empty;

    void Start()
    {
        // Overwrites any inspector value with the main camera's AudioControl.
        this.myAudioControl = Camera.main.GetComponent<AudioControl>();
        //Проверяет наличие компонентов
        if ((KrestiaAudio != null) && (KrestikMusic != null))
        {
            // Each cross is shown while its channel is muted.
            KrestiaAudio.SetActive(ProviderValue.SoundIsMuted());
            KrestikMusic.SetActive(ProviderValue.MusicIsMuted());
        }
        foreach (Text txt in myTexts)
        {
            myTextString.Add(txt.text);
        }
        this.ChangeText();
    }

    public void ChangeText()
    {
        // Filled here when ChangeText runs before Start; any later appends are never read, since
        // lookups stop at myTexts.Count.
        if(this.myTextString.Count <= 0)
        {
            foreach (Text txt in myTexts)
            {
                myTextString.Add(txt.text);
            }
        }
        if(this.LoginToFbText != null)
        {
            // Three outcomes: logged in gives a green "AtName80" text with the info button hidden,
            // and logged out gives a white "AtName14" text with it shown. An uninitialized SDK
            // while offline gives a red "AtName15" text; uninitialized but online leaves the text
            // unchanged.
            if(FB.IsInitialized)
            {
                if(FB.IsLoggedIn)
                {
                    this.InfoBtn.SetActive(false);
                    this.LoginToFbText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName80");
                    this.LoginToFbText.color = Color.green;
                }
                else
                {
                    this.InfoBtn.SetActive(true);
                    this.LoginToFbText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName14");
                    this.LoginToFbText.color = Color.white;
                }
            }
            else
            {
                if(!ProviderValue.InternetStatus())
                {
                    this.LoginToFbText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName15");
                    this.LoginToFbText.color = Color.red;
                }
            }
        }
        for(int i = 0; i < this.myTexts.Count; i++)
        {
            myTexts[i].text = LocalizationReedSerialization.GetNeedTextToUI(myTextString[i]);
        }
    }

    /// <summary>
    /// Runs the same label refresh as ChangeText, one frame later after yield return null.
    /// </summary>
    IEnumerator ChText()
    {
        yield return null;
        for(int i = 0; i < this.myTexts.Count; i++)
        {
            myTexts[i].text = LocalizationReedSerialization.GetNeedTextToUI(myTextString[i]);
        }
    }

    // закрыть панель
    public void ClosePanel()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Options and language panels both return to the options panel through ShopManager before
    /// deactivating; any other type only deactivates.
    /// </summary>
    public void ClosePanelBTN()
    {
        myAudioControl.KlikForBtn();
        myAudioControl.OpnPanel();

        //открывать соответственно панель настроек
        if (this.myType == TypePanel.Option)
        {
            myManager.CallOptionsPanel();
            this.ClosePanel();
        }
        else if(this.myType == TypePanel.LangPanel)
        {
            myManager.CallOptionsPanel();
            this.ClosePanel();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    // открытие панели
    public void OpenPanel()
    {
        this.myAudioControl.KlikForBtn();
        this.myAudioControl.OpnPanel();

        this.gameObject.SetActive(true);
        this.ChangeText();
    }

    // открытие панели языков
    public void OpenLangPanel()
    {
        this.myAudioControl.KlikForBtn();
        this.myAudioControl.OpnPanel();

        this.myManager.CallLangPanel();
    }

    //сменить язык
    public void ChangeLanguage(int newId)
    {
        myAudioControl.KlikForBtn();

        // Unity's bool conversion treats a missing or destroyed component as false, so the
        // LocalizationUI is then taken from the parent Canvas.
        if (!this.myLocalizator)
        {
            this.myLocalizator = GetComponentInParent<Canvas>().GetComponent<LocalizationUI>();
        }
        // The new id is stored first, so the refreshes that follow read the new language.
        ProviderValue.LanguageId = newId;
        this.myLocalizator.ChangeText();
        this.myManager.ChangeAllTexsts();
        Singleton<LocalNotificationsController>.Instance.ChangeLang();
    }

    // изменени welcome-bak
    public void SetStringInBtn()
    {
        // Unlike ChangeText, login is judged by FacebookManager.loginCompleted, and
        // ProviderValue.UID is written: the token's user id on success, "Error" otherwise.
        if(FB.IsInitialized)
        {
            if(FacebookManager.loginCompleted)
            {
                this.InfoBtn.SetActive(false);
                ProviderValue.UID = AccessToken.CurrentAccessToken.UserId;
                this.LoginToFbText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName80");
                this.LoginToFbText.color = Color.green;
            }
            else
            {
                this.InfoBtn.SetActive(true);
                this.LoginToFbText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName14");
                this.LoginToFbText.color = Color.white;
                ProviderValue.UID = "Error";
            }
        }
        else
        {
            if(!ProviderValue.InternetStatus())
            {
                this.LoginToFbText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName15");
                this.LoginToFbText.color = Color.red;
            }
        }
    }

    public void CallLogin()
    {
        // An empty id means no login: online starts one, and offline shows the offline panel;
        // otherwise the logout confirmation opens.
        if (string.IsNullOrEmpty(FacebookManager.GetID()))
        {
            if (ProviderValue.InternetStatus())
            {
                FacebookManager.instance.LoginButton();
            }
            else
            {
                // The object tagged InternetOfflinePanel under this panel's root is shown; it is
                // looked up among inactive objects too, since it is hidden until needed.
                transform.root.GetComponentsInChildren<Transform>(true).First(t => t.CompareTag("InternetOfflinePanel")).gameObject.SetActive(true);
            }
        }
        else
        {
            this.FblogOutPanel.SetActive(true);
        }
    }

    public void LogoutFromFB(bool LogOut)
    {
        // Confirming resets the label and UID, then SetStringInBtn recomputes them from the SDK
        // state; declining only hides the confirmation panel.
        if(LogOut)
        {
            FacebookManager.instance.LogoutButton();
            this.LoginToFbText.text = LocalizationReedSerialization.GetNeedTextToUI("AtName14");
            this.LoginToFbText.color = Color.white;
            ProviderValue.UID = "Error";
            SetStringInBtn();
            this.FblogOutPanel.SetActive(false);
        }
        else
        {
            this.FblogOutPanel.SetActive(false);
        }
    }

    //Отвечает за звук
    public void Sound()
    {
        ProviderValue.SetAnableSound();
        //Проверяет наличие компонентов
        if ((KrestiaAudio != null) && (KrestikMusic != null))
        {
            KrestiaAudio.SetActive(ProviderValue.SoundIsMuted());
            KrestikMusic.SetActive(ProviderValue.MusicIsMuted());
        }
        Camera.main.GetComponent<AudioOptions>().FakeStart();
    }

    //Отвечает за музыку
    public void Music()
    {
        ProviderValue.SetAnableMusic();
        //Проверяет наличие компонентов
        if ((KrestiaAudio != null) && (KrestikMusic != null))
        {
            KrestiaAudio.SetActive(ProviderValue.SoundIsMuted());
            KrestikMusic.SetActive(ProviderValue.MusicIsMuted());
        }
        Camera.main.GetComponent<AudioOptions>().FakeStart();
    }
}
