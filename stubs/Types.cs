// Stand-in for the Unity engine (UnityEngine): values, assets and the components without behaviour that the game uses.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
	}

	public struct Quaternion
	{
		public static Quaternion identity { get { return new Quaternion (); } }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum KeyCode { Escape }

	public class HideInInspector : Attribute { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	// No audio device here: playing is a state, and a clip played at a point makes no sound.
	public class AudioSource : Component
	{
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }

		public void Stop () { isPlaying = false; }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { }
	}

	public class Canvas : Component
	{
		public bool overrideSorting;
		public int sortingOrder;
	}
}
