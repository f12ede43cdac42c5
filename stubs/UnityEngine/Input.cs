// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode: keys, touches and the mouse as the host set them for the frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		LeftBracket = 91,
		Backslash = 92,
		RightBracket = 93,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	/// <summary>
	/// Unlike Unity's TouchPhase, this stub has no Canceled phase, so a touch here is never
	/// reported as canceled.
	/// </summary>
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	/// <summary>
	/// This stub's Touch carries only fingerId, position and phase, unlike Unity's Touch, which
	/// also reports deltaPosition, deltaTime, tapCount and more.
	/// </summary>
	public struct Touch
	{
		internal Touch(int fingerId, Vector2 position, TouchPhase phase)
		{
			this.fingerId = fingerId;
			this.position = position;
			this.phase = phase;
		}

		public int fingerId { get; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> hostKeys = new HashSet<KeyCode>();
		internal static readonly Dictionary<int, Vector2> hostTouches = new Dictionary<int, Vector2>();
		internal static Vector2 hostMouse;

		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> wasHeld = new HashSet<KeyCode>();
		private static List<Touch> touchList = new List<Touch>();

		public static bool GetKey(KeyCode key)
		{
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return held.Contains(key) && !wasHeld.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return !held.Contains(key) && wasHeld.Contains(key);
		}

		public static Vector3 mousePosition { get; private set; }

		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static int touchCount { get { return touchList.Count; } }

		public static Touch GetTouch(int index)
		{
			return touchList[index];
		}

		// Takes the host's state for the new frame; a lifted finger reports Ended for one frame.
		internal static void EngineBeginFrame()
		{
			wasHeld = held;
			held = new HashSet<KeyCode>(hostKeys);
			mousePosition = hostMouse;

			List<Touch> next = new List<Touch>();
			HashSet<int> seen = new HashSet<int>();
			foreach(Touch t in touchList)
			{
				if(t.phase == TouchPhase.Ended) continue;
				Vector2 position;
				if(hostTouches.TryGetValue(t.fingerId, out position))
				{
					next.Add(new Touch(t.fingerId, position, position.x == t.position.x && position.y == t.position.y ? TouchPhase.Stationary : TouchPhase.Moved));
					seen.Add(t.fingerId);
				}
				else
				{
					next.Add(new Touch(t.fingerId, t.position, TouchPhase.Ended));
				}
			}
			List<int> began = new List<int>(hostTouches.Keys);
			began.RemoveAll(seen.Contains);
			began.Sort();
			foreach(int id in began)
			{
				next.Add(new Touch(id, hostTouches[id], TouchPhase.Began));
			}
			touchList = next;
		}
	}

	public static partial class Host
	{
		// Held keys, touches and the mouse take effect at the next frame's start.
		public static void SetKey(KeyCode key, bool held)
		{
			if(held) Input.hostKeys.Add(key);
			else Input.hostKeys.Remove(key);
		}

		public static void SetTouch(int fingerId, Vector2 position)
		{
			Input.hostTouches[fingerId] = position;
		}

		public static void LiftTouch(int fingerId)
		{
			Input.hostTouches.Remove(fingerId);
		}

		public static void SetMouse(Vector2 position)
		{
			Input.hostMouse = position;
		}
	}
}
