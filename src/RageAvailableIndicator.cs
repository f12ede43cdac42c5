/*
 * Pulses a progress bar's overlay while rage is available. Rage events set CanRage, whose setter
 * acts only on a change: becoming true starts the Pulse coroutine, becoming false stops it and
 * clears the overlay, and activating rage counts as unavailable. Subscriptions follow enable and
 * disable.
 */
using System.Collections;
using UnityEngine;

public class RageAvailableIndicator : MonoBehaviour
{
    #region Private Variables

    private float _foregroundValue;
    private UIProgressBar bar;

    [SerializeField]
    private float pulseInterval = 0.6f;

    private bool _canRage = false;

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

        GameEvents.Subscribe<Rage.RageBecameAvailableEvent>(OnRageAvailable);
        GameEvents.Subscribe<Rage.RageBecameUnavailableEvent>(OnRageUnavailable);

        GameEvents.Subscribe<Rage.RageActivatedEvent>(OnRageActivated);
    }

    
    /// <summary>
    /// Subscriptions are made again in OnEnable, so after a disable and enable this indicator still
    /// reacts.
    /// </summary>
    private void OnDisable()
    {
        Unsubscribe();
    }

    void OnDestroy()
    {
        Unsubscribe();
    }

    private void Unsubscribe()
    {
        GameEvents.Unsubscribe<Rage.RageBecameAvailableEvent>(OnRageAvailable);
        GameEvents.Unsubscribe<Rage.RageBecameUnavailableEvent>(OnRageUnavailable);
        GameEvents.Unsubscribe<Rage.RageActivatedEvent>(OnRageActivated);
    }

    #endregion

    private bool CanRage
    {
        get 
        {
            return _canRage;
        } 
        set 
        {
            // A repeated available event with the same value does nothing, so it does not start a
            // second Pulse.
            if (_canRage != value)
            {
                if (value)
                {
                    Show();
                }
                else
                {
                    Hide();
                }
            }

            _canRage = value;
        }
    }

    private void OnRageAvailable(Rage.RageBecameAvailableEvent evt)
    {
        CanRage = true;
    }

    private void OnRageUnavailable(Rage.RageBecameUnavailableEvent evt)
    {
        CanRage = false;
    }

    private void OnRageActivated(Rage.RageActivatedEvent evt)
    {
        CanRage = false;
    }

    private void Show()
    {
        StartCoroutine("Pulse");
    }

    private void Hide()
    {
        StopCoroutine("Pulse");
        OverlayAlpha = 0;
    }

    private float OverlayAlpha
    {
        get
        {
            return bar.overlayColor.a;
        }
        set
        {
            // The color is written as white, so only alpha carries state.
            bar.overlayColor = new Color(1f, 1f, 1f, value);
        }
    }

    private IEnumerator Pulse()
    {
        // Starts from a clear overlay; the loop ends only through StopCoroutine in Hide or the
        // object being deactivated.
        OverlayAlpha = 0;

        while (true)
        {           
            // Phase comes from Time.time, not from when the pulse started, giving alpha = sin(t)/2
            // + 0.5 in 0..1 with one cycle per pulseInterval seconds; with the 0.6 default,
            // Time.time 0.15 gives t = π/2 and full alpha, and 0.45 gives zero.
            float t = Time.time * 2 * Mathf.PI / pulseInterval;
            OverlayAlpha = Mathf.Sin(t) / 2 + 0.5f;
            yield return null;
        }
    }
}
