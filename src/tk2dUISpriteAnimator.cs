/*
 * Advances sprite animation with tk2dUITime's unscaled delta, so it keeps moving when
 * Time.timeScale is zero.
 */
using UnityEngine;

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
	public override void LateUpdate()
	{
		UpdateAnimation( tk2dUITime.deltaTime );
	}
}
