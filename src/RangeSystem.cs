/*
 * Tells sleeper objects when an activator comes within or leaves their range. A coroutine goes
 * over all sleepers in batches across frames. For each activator it checks the distance and calls
 * OnEnterRange or OnExitRange only when that state changes. A lookup per sleeper remembers which
 * activators are in range now.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class RangeSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if more than one instance exists, the last to wake wins.
    /// </summary>
    public static RangeSystem instance;
    public int numberOfGroups = 5;
    private List<IRangeEntity> sleepers = new List<IRangeEntity>();
    private List<IRangeEntity> activators = new List<IRangeEntity>(1); // Should only be one but u know, people will be sneaky sneaky.

    /// <summary>
    /// Holds, for each sleeper, the activators currently inside its range, so events fire only on
    /// changes.
    /// </summary>
    private Dictionary<IRangeEntity, List<IRangeEntity>> lookup = new Dictionary<IRangeEntity, List<IRangeEntity>>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        StartCoroutine(UpdateRange());
    }

    public void SubscribeSleeper(IRangeEntity s)
    {
        // Dictionary.Add throws if the same sleeper subscribes twice.
        lookup.Add(s, new List<IRangeEntity>(1));
        sleepers.Add(s);
        // Checks at once so a sleeper that starts in range gets OnEnterRange without waiting for
        // the batch loop.
        UpdateDistance(s);
    }

    public void SubscribeActivator(IRangeEntity a)
    {
        activators.Add(a);
    }

    public void UnsubscribeSleeper(IRangeEntity s)
    {
        // Removing a sleeper sends it no OnExitRange.
        lookup.Remove(s);
        sleepers.Remove(s);
    }

    public void UnsbscribeActivator(IRangeEntity a)
    {
        activators.Remove(a);
    }

    void UpdateDistance(IRangeEntity sleeper)
    {
        foreach (IRangeEntity activator in activators)
        {
            float distance = Vector3.Distance(activator.position, sleeper.position);

            // Inside means strictly less than the sleeper's range.
            if (distance < sleeper.range)
            {
                if (!lookup[sleeper].Contains(activator))
                {
                    lookup[sleeper].Add(activator);
                    sleeper.OnEnterRange(activator);
                }
            }
            else
            {
                if (lookup[sleeper].Contains(activator))
                {
                    lookup[sleeper].Remove(activator);
                    sleeper.OnExitRange(activator);
                }
            }
        }
    }

    IEnumerator UpdateRange()
    {
        while (true)
        {
            // Splits sleepers into about numberOfGroups batches, with at least 2 per batch: 23
            // sleepers give 23/5 = 4 per batch and about 6 frames per pass, while 7 give max(2, 1)
            // = 2.
            int groupSize = Mathf.Max(2, sleepers.Count / numberOfGroups);
            int cnt = 0;
            
            // Re-reads Count each step, so sleepers added or removed between yields are handled by
            // index.
            for (int i = 0; i < sleepers.Count; i++)
            {
                UpdateDistance(sleepers[i]);
                cnt++;
                if (cnt % groupSize == 0)
                {
                    yield return null;
                }
            }

            // This yield keeps an empty or small list from looping forever within one frame.
            yield return null;
        }
    }
}
