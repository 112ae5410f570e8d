/*
 * Loads a scene asynchronously at low priority and holds back its activation until FinalLoadLevel
 * allows it and shows the loading panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class PreloadLevel : MonoBehaviour 
{
    public GameObject LoadLevelPanel;
    AsyncOperation asyns;

    //начать загрузку
    public void DoLoadLevel(string LevelName)
    {
        StartCoroutine("LoadNewLevel", LevelName);
        // StartCoroutine runs LoadNewLevel up to its first yield at once, so asyns is already
        // assigned here.
        asyns.allowSceneActivation = false;
    }

    //остановить загрузку
    public void StopLoadLevel()
    {
        StopCoroutine("LoadNewLevel");
    }

    //прогрузка уровня
    IEnumerator LoadNewLevel(string LevelName)
    {
        asyns = SceneManager.LoadSceneAsync(LevelName);
        asyns.priority = -1;
        while (!asyns.isDone)
        {
            yield return asyns;
        }
        while (asyns.allowSceneActivation == false)
        {
            yield return null;
        }
    }

    //досрочное открытие сцены
    public void FinalLoadLevel()
    {
        // Lets the held scene activate; asyns must exist, so DoLoadLevel has to have run first.
        asyns.allowSceneActivation = true;
        LoadLevelPanel.SetActive(true);
    }
}
