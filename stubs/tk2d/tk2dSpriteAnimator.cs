// Stand-in for 2D Toolkit's tk2dSpriteAnimator: LateUpdate advances the animation, which has nothing to draw.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public virtual void LateUpdate()
    {
        UpdateAnimation(Time.deltaTime);
    }

    public void UpdateAnimation(float deltaTime)
    {
    }
}
