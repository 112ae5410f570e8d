/*
 * Finds or creates one T on first use and keeps its object across scene loads.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                // No T in the loaded scenes, so a new object named after the type holds it.
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
}
