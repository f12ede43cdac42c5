/*
 * Forwards animation events to registered GameObjects through SendMessage. Each
 * DistributionDescription maps an identifier, used both as the lookup key and as the message name,
 * to its receivers. Start indexes the serialized entries, and Add merges more at run time.
 * OnAnimationEvent receives the events that AnimationEntry builds and drops any whose state weight
 * is at or below the event's float parameter. A "key>>argument" parameter sends the argument with
 * the message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SLinq;

[System.Serializable]
public class DistributionDescription
{
	public string identifier = string.Empty;
	public List<GameObject> forwardTo = new List<GameObject>();

	public DistributionDescription(string identifier, IEnumerable<GameObject> forwardTo)
	{
		this.identifier = string.Intern(identifier);
		this.forwardTo = new List<GameObject>(forwardTo);
	}
}

[AddComponentMenu("Animation/Player Animation Events")]
public class AnimationEventsDistributor : MonoBehaviour
{
    public RMCComputer rmc;
    public SendMessageOptions mode = SendMessageOptions.DontRequireReceiver;
	public List<DistributionDescription> entries = new List<DistributionDescription>();
	Dictionary<string, List<GameObject>> indexed = new Dictionary<string, List<GameObject>>();

	void Start()
	{
		foreach (DistributionDescription d in entries)
		{
			// Identifiers must be unique within entries, because Dictionary.Add throws on a
			// repeat.
			indexed.Add(d.identifier, d.forwardTo);
		}
	}

	public bool Add(string identifier, params GameObject[] forwardTo)
	{
		DistributionDescription d = new DistributionDescription(identifier, forwardTo);
		return Add(d);
	}

	/// <summary>
	/// A new identifier is stored and indexed, and the method returns true. For a known identifier,
	/// any missing receivers are merged into the indexed list, and it returns true only if at least
	/// one was added.
	/// </summary>
	public bool Add(DistributionDescription desc)
	{
		if (!indexed.ContainsKey(desc.identifier))
		{
			entries.Add(desc);
			indexed.Add(desc.identifier, desc.forwardTo);
			return true;
		}
		else
		{
			var list = indexed[desc.identifier];
			bool changed = false;
			foreach(GameObject go in desc.forwardTo)
			{
				if (!list.Contains(go))
				{
					changed = true;
					list.Add(go);
				}
			}
			return changed;
		}
	}

	public void OnAnimationEvent(AnimationEvent evt)
	{
        if(evt.animationState.weight <= evt.floatParameter)
        {
            return;
        }
		string key = evt.stringParameter;
		string parameterForwardTo = null;
		if (key.Contains(">>"))
		{
			// "Hit>>Left" gives the key "Hit" and the argument "Left".
			string[] parts= key.Split(new string[]{">>"}, System.StringSplitOptions.RemoveEmptyEntries);
			key = parts.First();
			parameterForwardTo = parts.Skip(1).First();
		}
		try
		{
			// An unknown key throws KeyNotFoundException. That exception, like errors from the
			// receivers, is caught and logged as a warning.
			List<GameObject> gameObjects = indexed[key];
			foreach (GameObject go in gameObjects)
			{
				if (parameterForwardTo == null)
				{
					go.SendMessage(key, mode);
				}
				else
				{
					go.SendMessage(key, parameterForwardTo, mode);
				}
			}
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("error performing animation event " + evt.functionName + " " + evt.stringParameter + ":\n" + e.ToString());
		}
	}
}
