/*
 * Destroys the GameObject it is attached to as soon as Start runs.
 */
using UnityEngine;

namespace ZKWCryptoPlayerPrefs
{
    public class DelAfterStart : MonoBehaviour
    {
        private void Start()
        {
            Destroy(gameObject);
        }
    }
}
