/*
 * Eases the progress bar toward the latest rage percentage over half a second each time
 * RageChangedEvent arrives, restarting from wherever the bar is when a newer event interrupts. The
 * subscription is made on enable and removed on disable and destroy.
 */
using System.Collections;
using UnityEngine;

public class RageUpdater : MonoBehaviour
{
    #region Private Variables

    private float _foregroundValue;
    private UIProgressBar bar;

    #endregion

    #region Private Properties

    private float foregroundValue
    {
        get
        {
            return _foregroundValue;
        }

        set
        {
            _foregroundValue = value;
            bar.primaryProgress = value;
        }
    }

    #endregion

    #region MonoBehaviour

    private void OnEnable()
    {
        bar = GetComponent<UIProgressBar>();
        GameEvents.Subscribe<RageChangedEvent>(HandleRage);
    }

    void OnDestroy()
    {
        GameEvents.Unsubscribe<RageChangedEvent>(HandleRage);
    }

    /// <summary>
    /// Subscription happens again in OnEnable, so after a disable and enable the bar updates again.
    /// </summary>
    private void OnDisable()
    {
        GameEvents.Unsubscribe<RageChangedEvent>(HandleRage);
    }

    #endregion

    private void HandleRage(RageChangedEvent evt)
    {
        StopCoroutine("LerpValues");
        StartCoroutine("LerpValues", evt);
    }

    private IEnumerator LerpValues(RageChangedEvent evt)
    {       
        Timer t = new Timer(0.5f);
        while (t)
        {
            // Lerps from the already moved value, so the bar closes in faster than linearly; the
            // final assignment lands it exactly on the target.
            foregroundValue = Mathf.Lerp(foregroundValue, evt.percentage, t.progress);
            yield return null;
        }

        foregroundValue = evt.percentage;
    }
}
