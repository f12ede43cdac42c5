/*
 * Drives the rage button's look from rage events: at 100% it swaps to the rage graphics and
 * flashes the foreground, and a denied rage blinks foreground and icon briefly. The active flag
 * lives on the SendButtonEvent, so the button and this updater share it. Subscriptions last from
 * Start to OnDestroy, so events also arrive while disabled, which is why coroutines are only
 * started on an active object.
 */
using System.Collections;
using UnityEngine;

public class RageButtonUpdater : MonoBehaviour
{
    #region Editor parameters

    [SerializeField]
    private GameObject normalGraphics;

    [SerializeField]
    private GameObject rageGraphics;

    [SerializeField]
    private UISprite foreground;

    [SerializeField]
    private UISprite icon;

    [SerializeField]
    private SendButtonEvent sendButtonEvent;

    #endregion

    #region Private Variables

    private bool rageActive
    {
        get { return sendButtonEvent.rageActive; }
        set { sendButtonEvent.rageActive = value; }
    }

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

    private void Start()
    {
        bar = GetComponent<UIProgressBar>();

        normalGraphics.SetActive(true);
        rageGraphics.SetActive(false);

        GameEvents.Subscribe<RageChangedEvent>(OnRageChanged);
        GameEvents.Subscribe<RageDeniedEvent>(OnRageDenied);
    }

    private void OnEnable()
    {
        // OnDisable may stop Blink before it clears blinking, which would leave Flash waiting
        // forever.
        blinking = false;
        if (rageActive)
        {
            StartCoroutine("Flash");
        }
    }

    private void OnDisable()
    {
        StopCoroutine("Flash");
        StopCoroutine("Blink");
    }

    void OnDestroy()
    {
        GameEvents.Unsubscribe<RageChangedEvent>(OnRageChanged);
        GameEvents.Unsubscribe<RageDeniedEvent>(OnRageDenied);
    }

    #endregion

    private void OnRageChanged(RageChangedEvent evt)
    {
        // The percentage is treated as a fraction, so 1 or above means full.
        rageActive = evt.percentage >= 1f;

        normalGraphics.SetActive(!rageActive);
        rageGraphics.SetActive(rageActive);

        // One Flash at a time, and none on an inactive object: OnEnable starts it there.
        if (rageActive && gameObject.activeInHierarchy)
        {
            StopCoroutine("Flash");
            StartCoroutine("Flash");
        }
        else
        {
            StopCoroutine("Flash");
        }
    }

    private bool blinking = false;
    private void OnRageDenied(RageDeniedEvent evt)
    {
        // StartCoroutine cannot run on an inactive object, and a blink already running is not
        // restarted.
        if (blinking || !gameObject.activeInHierarchy)
            return;

        StopCoroutine("Blink");
        StartCoroutine("Blink");
    }

    private IEnumerator Flash()
    {
        while (true)
        {
            Timer t = new Timer(1f);
            while (t)
            {
                // Flash holds while a blink owns the alpha.
                while (blinking)
                    yield return null;

                // PingPong over half the timer, doubled, gives a triangle: progress 0.25 gives
                // 0.5, 0.5 gives 1, 0.75 gives 0.5, clamped to at least 0.1.
                foreground.alpha = Mathf.Clamp(Mathf.PingPong(t.progress,.5f)*2f, 0.1f, 1f);

                yield return null;
            }

            yield return null;
        }
    }

    private IEnumerator Blink()
    {
        blinking = true;

        Timer t = new Timer(0.75f);
        while (t)
        {
            const float progressPerBlink = 0.25f;
            // Each quarter of progress is one blink, dark in its first half and lit in its second:
            // progress 0.4 gives sub-progress 0.6 and full alpha; dark is clamped to 0.1.
            float subProgress = (t.progress % progressPerBlink)/progressPerBlink;

            float alpha = subProgress > 0.5f ? 1f : 0f;
            foreground.alpha = Mathf.Clamp(alpha, 0.1f, 1f);
            icon.alpha = Mathf.Clamp(alpha, 0.1f, 1f);

            yield return null;
        }

        foreground.alpha = 0.1f;
        icon.alpha = 1f;
        blinking = false;
    }
}
