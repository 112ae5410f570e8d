/*
 * Keeps a frame delta that ignores Time.timeScale; Init must run first so the first Update
 * measures from a real start time.
 */
using UnityEngine;

	public static class tk2dUITime
	{
		private static float _deltaTime = 1.0f / 60.0f;
		public static float deltaTime { get { return _deltaTime; } } 
		
		private static double lastRealTime = 0;
		
		public static void Init()
		{
			lastRealTime = Time.realtimeSinceStartup;
			_deltaTime = Time.maximumDeltaTime;
		}
		
		public static void Update()
		{
			float dt = Time.realtimeSinceStartup;
			// When time is nearly stopped, the real gap is used, capped at 1/15 s; otherwise the
			// scaled delta is divided back, e.g. 0.01 at scale 0.5 gives 0.02.
			if (Time.timeScale < 0.001f) 
			{
				_deltaTime = Mathf.Min(1.0f / 15.0f, (float)(dt - lastRealTime));
			}
			else 
			{
				_deltaTime = Time.deltaTime / Time.timeScale;
			}			
			lastRealTime = dt;
		}
	}
