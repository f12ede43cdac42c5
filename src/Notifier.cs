/*
 * Shows queued notifications one at a time in a single label: each is animated in, held until its
 * readiness check passes or its display time runs out, animated out and removed. Immediate items
 * jump to the front and set forceStop, which cuts the current hold short so the newcomer shows
 * next. The queue is emptied on enable and the display coroutine stopped on disable.
 */
#region Usings

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#endregion

#region Class
/// <summary>
/// Notifier manages notification requests coming from the outside 
/// as to display them on the screen in a readable manner.
/// </summary>
public class Notifier : MonoBehaviour
{
    #region Private variables

    [SerializeField]
    private UIAnimationPlayer animationPlayer;

    [SerializeField]
    private UILabel label;

    private List<NotifierItem> queue = new List<NotifierItem>(2);

    private bool forceStop = false;

    #endregion

    #region Monobehaviour

    protected void Awake()
    {
        GameEvents.Subscribe<RequestNotifierEvent>(ReceivedNotifier);
    }

    protected void OnEnable()
    {
        queue.Clear();
    }

    protected void OnDisable()
    {
        StopCoroutine("ShowNotifiers");
    }

    void OnDestroy()
    {
        GameEvents.Unsubscribe<RequestNotifierEvent>(ReceivedNotifier);
    }

    #endregion


    private void ReceivedNotifier(RequestNotifierEvent message)
    {
        if (message.Item.DisplayImmediate)
        {
            queue.Insert(0, message.Item);
            forceStop = true;
        }
        else
        {
            queue.Add(message.Item);
        }

        // Only the item that made the queue non-empty starts the coroutine; later items are picked
        // up by its loop.
        if (queue.Count == 1)
        {
            forceStop = false;
            StartCoroutine("ShowNotifiers");
        }
    }

    private IEnumerator ShowNotifiers()
    {
        while (queue.Count > 0)
        {
            NotifierItem item = queue[0];

            label.text = item.Text;

            animationPlayer.Direction = UIAnimationPlayer.PlayDirection.Forward;
            yield return animationPlayer.Play();

            yield return StartCoroutine(WaitForTextToFinish(item));
          
            animationPlayer.Direction = UIAnimationPlayer.PlayDirection.Backward;
            yield return animationPlayer.Play();

            // Removes by reference, so when an immediate item was inserted in front during the
            // hold, the shown item is still the one removed and the newcomer is next.
            queue.Remove(item);
            forceStop = false;
        }
    }

    private IEnumerator WaitForTextToFinish(NotifierItem item)
    {
        if (item.IsReady != null)
        {
            while (!item.IsReady() && !forceStop)
            {
                yield return null;
            }
        }
        else
        {
            Timer t = new Timer(item.DisplayTime, true);

            while (t && !forceStop)
            {
                yield return null;
            }
        }
    }

}
#endregion
