// Stand-in for Unity's legacy animation: the Animation component's states (time, weight, fades, clip events) and AnimationCurve.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		ClampForever = 8
	}

	/// <summary>Plays its clips' states: each frame enabled states advance, fade toward their target weight, fire the events they pass and stop at the end unless looping or clamped.</summary>
	public sealed class Animation : Behaviour, IEnumerable
	{
		[SerializeField] private List<AnimationClip> clips = new List<AnimationClip>();
		[SerializeField] private List<string> clipNames = new List<string>();
		[SerializeField] private AnimationClip clip;
		[SerializeField] private bool playAutomatically = true;
		private List<AnimationState> _states;

		private List<AnimationState> states
		{
			get
			{
				if(_states == null)
				{
					_states = new List<AnimationState>();
					for(int i = 0; i < clips.Count; i++) _states.Add(new AnimationState(clips[i], clipNames[i]));
				}
				return _states;
			}
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			clips.Add(clip);
			clipNames.Add(newName);
			if(_states != null) _states.Add(new AnimationState(clip, newName));
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		public bool Play(string animation)
		{
			AnimationState state = Find(animation);
			if(state == null) return false;
			foreach(AnimationState other in states)
			{
				if(other != state && other.layer == state.layer) other.Stop();
			}
			state.enabled = true;
			state.Fade(1f, 0f, false);
			return true;
		}

		public void CrossFade(string animation)
		{
			CrossFade(animation, 0.3f);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState state = Find(animation);
			if(state == null) return;
			foreach(AnimationState other in states)
			{
				if(other != state && other.layer == state.layer && other.enabled) other.Fade(0f, fadeLength, true);
			}
			state.enabled = true;
			state.Fade(1f, fadeLength, false);
		}

		public void Blend(string animation, float targetWeight)
		{
			Blend(animation, targetWeight, 0.3f);
		}

		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState state = Find(animation);
			if(state == null || (!state.enabled && targetWeight == 0f)) return;
			state.enabled = true;
			state.Fade(targetWeight, fadeLength, false);
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		private AnimationState Find(string name)
		{
			AnimationState state = this[name];
			if(state == null) Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
			return state;
		}

		// The default clip starts when the object first becomes active, as Play Automatically does.
		internal override void EngineAwake()
		{
			if(playAutomatically && clip != null) Play(clip.name);
		}

		internal override void EngineUpdate()
		{
			float dt = Time.deltaTime;
			foreach(AnimationState state in states.ToArray())
			{
				if(!state.enabled) continue;
				if(state.fading)
				{
					float step = state.fadeSpeed * dt;
					state.weight = Math.Abs(state.fadeTarget - state.weight) <= step ? state.fadeTarget : state.weight + (state.fadeTarget > state.weight ? step : -step);
					if(state.weight == state.fadeTarget) state.EndFade();
					if(!state.enabled) continue;
				}
				float from = state.time;
				state.time += dt * state.speed;
				bool ends = (state.speed >= 0f ? state.time >= state.length : state.time <= 0f) && state.wrapMode != WrapMode.Loop && state.wrapMode != WrapMode.ClampForever;
				FireEvents(state, Math.Min(from, state.time), Math.Max(from, state.time), ends);
				if(ends) state.Stop();
				else state.clip.Sample(transform, state.time, state.weight, state.mixingTransforms);
			}
		}

		/// <summary>Sends the clip's events whose time lies in [from, to) (to included when the state ends), in every loop cycle that span covers.</summary>
		private void FireEvents(AnimationState state, float from, float to, bool ends)
		{
			List<AnimationEvent> events = state.clip.eventList;
			if(events.Count == 0 || from == to) return;
			float length = state.length;
			int first = 0, last = 0;
			if(state.wrapMode == WrapMode.Loop && length > 0f)
			{
				first = Math.Max(Mathf.FloorToInt(from / length) - 1, 0);
				last = Mathf.FloorToInt(to / length);
			}
			for(int cycle = first; cycle <= last; cycle++)
			{
				foreach(AnimationEvent evt in events.ToArray())
				{
					float t = evt.time + cycle * length;
					if(t < from || t > to || (t == to && !ends)) continue;
					evt.animationState = state;
					gameObject.SendMessage(evt.functionName, evt, evt.messageOptions);
				}
			}
		}
	}

	public sealed class AnimationState
	{
		public string name;
		public float time;
		public float speed = 1f;
		public float weight;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		internal List<KeyValuePair<Transform, bool>> mixingTransforms = new List<KeyValuePair<Transform, bool>>();
		internal bool fading;
		internal bool stopWhenFaded;
		internal float fadeTarget;
		internal float fadeSpeed;

		internal AnimationState(AnimationClip clip, string name)
		{
			this.clip = clip;
			this.name = name;
			wrapMode = clip.wrapMode;
		}

		public AnimationClip clip { get; private set; }

		public float length
		{
			get { return clip.length; }
		}

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}

		public void AddMixingTransform(Transform mix, bool recursive)
		{
			mixingTransforms.Add(new KeyValuePair<Transform, bool>(mix, recursive));
		}

		/// <summary>Moves the weight linearly to target over fadeLength seconds (at once for none); stop ends the state when it fades out.</summary>
		internal void Fade(float target, float fadeLength, bool stop)
		{
			fadeTarget = target;
			stopWhenFaded = stop;
			fading = true;
			if(fadeLength > 0f)
			{
				fadeSpeed = Math.Abs(target - weight) / fadeLength;
				return;
			}
			weight = target;
			EndFade();
		}

		internal void EndFade()
		{
			fading = false;
			if(stopWhenFaded && weight == 0f) Stop();
		}

		internal void Stop()
		{
			enabled = false;
			fading = false;
			time = 0f;
			weight = 0f;
		}
	}

	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> eventList = new List<AnimationEvent>();
		internal WrapMode wrapMode;
		private List<Tuple<string, Vector3, AnimationCurve>> curves = new List<Tuple<string, Vector3, AnimationCurve>>();

		public float length { get; internal set; }

		public AnimationEvent[] events
		{
			get { return eventList.ToArray(); }
		}

		/// <summary>Keeps the events in time order; equal times keep the order they were added.</summary>
		public void AddEvent(AnimationEvent evt)
		{
			int i = eventList.FindLastIndex(e => e.time <= evt.time);
			eventList.Insert(i + 1, evt);
		}

		/// <summary>Animates localPosition.x, .y or .z of the transform at relativePath below the animated object (the only properties the stand-in animates).</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			char axis = propertyName[propertyName.Length - 1];
			curves.Add(Tuple.Create(relativePath, axis == 'x' ? Vector3.right : axis == 'y' ? Vector3.up : Vector3.forward, curve));
		}

		public void SampleAnimation(GameObject go, float time)
		{
			Sample(go.transform, time, 1f, null);
		}

		/// <summary>Moves the animated transforms toward the clip's values at time by weight; with mixing transforms, only those (and their children when recursive).</summary>
		internal void Sample(Transform root, float time, float weight, List<KeyValuePair<Transform, bool>> mixing)
		{
			if(wrapMode == WrapMode.Loop && time > length) time -= Mathf.FloorToInt(time / length) * length;
			foreach(Tuple<string, Vector3, AnimationCurve> c in curves)
			{
				Transform t = c.Item1.Length == 0 ? root : root.Find(c.Item1);
				if(mixing != null && mixing.Count > 0 && !mixing.Exists(m => t == m.Key || (m.Value && t.IsChildOf(m.Key)))) continue;
				t.localPosition += c.Item2 * ((c.Item3.Evaluate(time) - Vector3.Dot(t.localPosition, c.Item2)) * weight);
			}
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName = "";
		public string stringParameter = "";
		public float floatParameter;
		public float time;
		public SendMessageOptions messageOptions;

		public AnimationState animationState { get; internal set; }

		/// <summary>What a receiver whose parameter is of type type gets from this event, as Unity picks it.</summary>
		internal object ArgumentFor(Type type)
		{
			if(type == typeof(string)) return stringParameter;
			if(type == typeof(float)) return floatParameter;
			return null;
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) : this(time, value, 0f, 0f) {}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	/// <summary>Hermite spline through its keys using their tangents, clamped to the first and last key's value outside them.</summary>
	[Serializable]
	public sealed class AnimationCurve
	{
		private Keyframe[] m_Keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = (Keyframe[])keys.Clone();
			Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
		}

		public float Evaluate(float time)
		{
			if(m_Keys.Length == 0) return 0f;
			int last = m_Keys.Length - 1;
			if(time <= m_Keys[0].time) return m_Keys[0].value;
			if(time >= m_Keys[last].time) return m_Keys[last].value;
			int i = 1;
			while(m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time;
			float s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}

	public static partial class Host
	{
		/// <summary>A clip asset as the importer makes it: its name, length in seconds and wrap mode.</summary>
		public static AnimationClip MakeClip(string name, float length, WrapMode wrapMode)
		{
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			clip.length = length;
			clip.wrapMode = wrapMode;
			return clip;
		}
	}
}
