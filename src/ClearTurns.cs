/*
 * UI hooks that look up the scene's GameProcessController on each call; DoClearTurns does nothing
 * when none exists, while Win assumes one is present.
 */
using UnityEngine;
public class ClearTurns : MonoBehaviour
{
    public void DoClearTurns()
    {
        GameProcessController controller = FindObjectOfType<GameProcessController>();
        if (controller != null)
        {
            controller.ClearTurns();
        }
    }
    
    public void Win()
    {
        GameProcessController controller = FindObjectOfType<GameProcessController>();
        controller.win = true;
    }
}
