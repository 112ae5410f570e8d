/*
 * Read-only copy of one touch sample, built either from raw values or from a Unity Touch; ToString
 * joins the phase, finger id, position, delta and delta time with commas.
 */
using UnityEngine;
	public struct tk2dUITouch
	{
		public const int MOUSE_POINTER_FINGER_ID = 9999;
		/// <summary>
		/// Calling this() zero-fills the struct first, which C# requires before a struct
		/// constructor may use auto-property setters.
		/// </summary>
		public tk2dUITouch(TouchPhase _phase, int _fingerId, Vector2 _position, Vector2 _deltaPosition, float _deltaTime) : this()
		{
			phase = _phase;
			fingerId = _fingerId;
			position = _position;
			deltaPosition = _deltaPosition;
			deltaTime = _deltaTime;
		}
		
		public tk2dUITouch(Touch touch) : this()
		{
			phase = touch.phase;
			fingerId = touch.fingerId;
			position = touch.position;
			deltaPosition = touch.deltaPosition;
			deltaTime = touch.deltaTime;
		}

		public TouchPhase phase { get; private set; }
		public int fingerId { get; private set; }
		public Vector2 position { get; private set; }
		public Vector2 deltaPosition { get; private set; }
		public float deltaTime { get; private set; }
		
		public override string ToString()
		{
			return phase.ToString() + "," + fingerId + "," + position + "," + deltaPosition + "," + deltaTime;
		}
	}
