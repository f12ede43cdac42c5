/*
 * Holds serializable per-state settings for the Animation of an AnimationProperties: speed, speed
 * multiplier, layer, fade-in, event triggers at normalized times, and mixing transforms. The
 * setters for speed, multiplier and layer write straight to the live AnimationState. Apply pushes
 * all stored settings at once and turns triggers into AnimationEvents on the clip. GetList
 * rebuilds the entry list to match the Animation's current states and reuses old entries by name,
 * so edited settings carry over. A static lookup shared by every entry keeps the same event from
 * being added to a clip twice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class AnimationEntry
{
	/// <summary>
	/// Stored hidden in the inspector; here it is only copied between entries.
	/// </summary>
	public enum EventTab
	{
		none,
		events,
		mixingTransforms
	};
	[HideInInspector]
	public EventTab tab;

	/// <summary>
	/// Keyed by an event's string parameter joined to its normalized time as text. Each key lists
	/// the clips that already received that event.
	/// </summary>
	public static Dictionary<string, List<AnimationClip>> clipLookup = new Dictionary<string, List<AnimationClip>>();

	[System.Serializable]
	public class EventTrigger
	{
		public float normalizedTime;
		public string stringParameter = string.Empty;

		/// <summary>
		/// Sent as the event's float parameter. The distributor drops an event when the state's
		/// weight is at or below it, so -1 lets any weight of zero or more through.
		/// </summary>
		public float requiredWeight = -1;

		public SendMessageOptions options = SendMessageOptions.DontRequireReceiver;

		public EventTrigger() { }

		/// <summary>
		/// Copies every setting, requiredWeight too, so a copied event stays weight-gated.
		/// </summary>
		public EventTrigger(EventTrigger src)
		{
			stringParameter = src.stringParameter;
			normalizedTime = src.normalizedTime;
			requiredWeight = src.requiredWeight;
			options = src.options;
		}
	}

	[System.Serializable]
	public class MixingTransform
	{
		public Transform transform;
		public bool recursive = true;
		public string path = string.Empty;
		public MixingTransform() { }
		public MixingTransform(MixingTransform src, AnimationProperties props)
		{
			path = src.path;
			recursive = src.recursive;
			Locate(props);
		}

		/// <summary>
		/// Builds a path from the transform up to, but not including, root, joining names with "/".
		/// For example, root/Spine/Arm gives "Spine/Arm". The path is empty when the transform is
		/// null or equals root.
		/// </summary>
		public void SetPath(Transform root)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			bool isFirst = true;
			for (Transform t = transform; t != null && t != root; t = t.parent)
			{
				if (!isFirst)
				{
					sb.Insert(0, "/");
				}
				isFirst = false;
				sb.Insert(0, t.name);
			}
			path = sb.ToString();
		}

		public void Locate(AnimationProperties props)
		{
			// Resolves only when no transform is assigned. The path is looked up under props'
			// transform, so a path built by SetPath with that root finds the same object again.
			if (transform == null && !string.IsNullOrEmpty(path))
			{
				transform = props.transform.Find(path);
			}
		}
	}
	/// <summary>
	/// Layer and speed start from the existing state named n, and the speed multiplier starts at 1.
	/// </summary>
	public AnimationEntry(AnimationProperties tgt, string n)
	{
		props = tgt;
		name = n;
		_layer = tgt.anim[name].layer;
		_speed = tgt.anim[name].speed;
	}

	public AnimationEntry(AnimationEntry ae, AnimationProperties newProps)
	{
		props = newProps;
		name = ae.name;

		// Speed is set while the multiplier is still 1, and the multiplier is set next. The live
		// state therefore ends at speed times multiplier; the layer setter also writes to
		// newProps' state.
		fadeInTime = ae._fadeInTime;
		layer = ae.layer;
		speed = ae._speed;
		speedMultiplier = ae._speedMultiplier;
		tab = ae.tab;

		addMixing = ae.addMixing;

		// Events and mixing transforms are rebuilt as new objects, so later edits don't reach the
		// source entry.
		events = CopyEvents(ae);

		mixingTransforms = CopyTransforms(ae, props);
	}

	public AnimationProperties props;
	public string name;
	public float _speed;
	public int _layer;


	public List<EventTrigger> events = new List<EventTrigger>();

	public bool addMixing = true;
	public List<MixingTransform> mixingTransforms = new List<MixingTransform>();


	public float _speedMultiplier = 1;
	public float speed
	{
		get { return _speed; }
		// The live state runs at stored speed times multiplier, so 2 × 0.5 gives 1.
		set { _speed = value; props.anim[name].speed = value * speedMultiplier; }
	}
	public float speedMultiplier
	{
		get { return _speedMultiplier; }
		set { _speedMultiplier = value; props.anim[name].speed = speed * value; }
	}

	public int layer
	{
		get { return _layer; }
		set { _layer = value; props.anim[name].layer = value; }
	}

	public float _fadeInTime = 0.2f;

	public float fadeInTime
	{
		get { return _fadeInTime; }
		set { _fadeInTime = value; }
	}

	public void PasteEvents(List<EventTrigger> from)
	{
		// Replaces the list with fresh copies, so this entry never shares trigger objects with the
		// source list.
		events = new List<EventTrigger>(from.Count);
		foreach (EventTrigger evt in from)
		{
			events.Add(new EventTrigger(evt));

		}
	}

	List<EventTrigger> CopyEvents(AnimationEntry ae)
	{
		List<EventTrigger> events = new List<EventTrigger>(ae.events.Count);
		foreach (EventTrigger evt in ae.events)
		{
			events.Add(new EventTrigger(evt));
		}
		return events;
	}

	List<MixingTransform> CopyTransforms(AnimationEntry ae, AnimationProperties props)
	{
		List<MixingTransform> newMixingTransforms = new List<MixingTransform>(ae.events.Count);
		foreach (MixingTransform mt in ae.mixingTransforms)
		{
			newMixingTransforms.Add(new MixingTransform(mt, props));
		}
		return newMixingTransforms;
	}

	/// <summary>
	/// Returns true only the first time a clip is recorded under this name. The name's list is
	/// created on first use.
	/// </summary>
	public static bool AddUnique(string name, AnimationClip clip)
	{
		if (!clipLookup.ContainsKey(name))
		{
			clipLookup.Add(name, new List<AnimationClip>());
		}
		bool isNew = !clipLookup[name].Contains(clip);
		if (isNew) { clipLookup[name].Add(clip); }
		return isNew;
	}

	int SortTriggers(EventTrigger a, EventTrigger b)
	{
		return a.normalizedTime.CompareTo(b.normalizedTime);
	}

	public void SortArrays()
	{
		events.Sort(SortTriggers);
	}

	public void AddEvent()
    {
        events.Add(new EventTrigger());
        SortArrays();
    }

    public void AddMixingTransform()
    {
        mixingTransforms.Add(new MixingTransform());
        SortArrays();
    }

	void ApplyMixingTransforms()
	{
		// There are two modes. With addMixing, each listed transform that is assigned is added.
		// Otherwise the list acts as exclusions: each affected transform that is neither a listed
		// transform nor, when recursive, a descendant of one is added non-recursively. Excluding
		// Arm recursively keeps Spine but drops Arm and Hand.
		if (mixingTransforms.Count > 0)
		{

			if (addMixing)
			{
				foreach (MixingTransform t in mixingTransforms)
				{
					if (t.transform != null)
					{
						props.anim[name].AddMixingTransform(t.transform, t.recursive);
					}
				}
			}
			else
			{
				foreach (Transform t in props.affectedTransforms)
				{
					bool keepTransform = true;
					foreach (MixingTransform mixT in mixingTransforms)
					{
						// A broken link only logs a warning; it excludes nothing for that pair.
						if (mixT == null || (t == null || mixT.transform == null))
						{
							Debug.LogWarning("Animation property " + name + " contains incorrect mixing transform links", props.gameObject);
						}
						else
						{
							keepTransform = keepTransform && (t != mixT.transform && !(mixT.recursive && t.IsChildOf(mixT.transform)));
						}
					}
					if (keepTransform)
					{
						props.anim[name].AddMixingTransform(t, false);
					}
				}
			}
		}
	}

	public void Apply()
	{

		// Applies the stored values, so the state matches the settings even if it was changed
		// elsewhere.
		props.anim[name].speed = _speed * _speedMultiplier;
		props.anim[name].layer = _layer;
		ApplyMixingTransforms();

		AnimationClip clip = props.anim[name].clip;

		if (events.Count > 0)
		{
			foreach (EventTrigger evt in events)
			{
				// The key for "Step" at 0.5 is "Step0.5". Repeating Apply, or another entry on the
				// same clip with the same key, adds no second event.
				if (AddUnique(evt.stringParameter + evt.normalizedTime.ToString(), clip))
				{
					AnimationEvent playerEvt = new AnimationEvent();
					// This name matches AnimationEventsDistributor.OnAnimationEvent, which
					// receives the event.
					playerEvt.functionName = "OnAnimationEvent";
					// Converts normalized time to seconds: 0.5 of a 2-second state fires at 1
					// second.
					playerEvt.time = evt.normalizedTime * props.anim[name].length;
					playerEvt.floatParameter = evt.requiredWeight;
					playerEvt.messageOptions = evt.options;
					if (!string.IsNullOrEmpty(evt.stringParameter))
					{
						playerEvt.stringParameter = evt.stringParameter;
					}
					clip.AddEvent(playerEvt);
				}
			}
		}
	}

	public static List<AnimationEntry> GetList(AnimationProperties p)
	{
		return GetList(p, new List<AnimationEntry>());
	}

	/// <summary>
	/// Walks the states in Animation order. If an old entry has the same name, it is reused (the
	/// last match wins), pointed at p, and its mixing transforms are located again. Otherwise a new
	/// entry is made. Entries whose state is gone are dropped, and a null oldList yields an empty
	/// list.
	/// </summary>
	public static List<AnimationEntry> GetList(AnimationProperties p, List<AnimationEntry> oldList)
	{
		List<AnimationEntry> newList = new List<AnimationEntry>();

		if (oldList != null)
		{
			foreach (AnimationState state in p.anim)
			{
				AnimationEntry newAE = null;
				foreach (AnimationEntry oldAE in oldList)
				{
					if (oldAE.name == state.name)
					{
						newAE = oldAE;
						newAE.props = p;
						foreach (AnimationEntry.MixingTransform mT in newAE.mixingTransforms)
						{
							mT.Locate(newAE.props);
						}
					}
				}
				if (newAE == null)
				{
					newAE = new AnimationEntry(p, state.name);
				}
				newList.Add(newAE);
			}
		}
		return newList;
	}
}
