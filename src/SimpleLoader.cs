/*
 * Starts loading the LoadLevel scene asynchronously when LoadLevel is called.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class SimpleLoader : MonoBehaviour
{
    public void LoadLevel()
    {
        SceneManager.LoadSceneAsync("LoadLevel");
    }
}
