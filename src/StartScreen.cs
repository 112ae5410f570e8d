/*
 * After one frame plus a two-second wait, loads the Menu scene.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Dealay());
    }

    IEnumerator Dealay()
    {
        yield return null;
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Menu");

    }
}
