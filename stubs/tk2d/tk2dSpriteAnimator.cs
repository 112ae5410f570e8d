// Stand-in for 2D Toolkit's tk2dSpriteAnimator: keeps the clip clock that LateUpdate advances (no sprites are drawn).
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public float ClipTimeSeconds { get; private set; }

    public virtual void LateUpdate()
    {
        UpdateAnimation(Time.deltaTime);
    }

    public void UpdateAnimation(float deltaTime)
    {
        ClipTimeSeconds += deltaTime;
    }
}
