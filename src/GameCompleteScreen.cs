#region Usings

using UnityEngine;
using Spaghetti;

#endregion

/// <summary>
/// Screen that declares the game complete and gives the user the score.
/// </summary>
public class GameCompleteScreen : GUIInterfaceScreen
{
    #region Properties

    /// <summary>
    /// Seconds to wait before sending NextMessage; must be set before activation.
    /// </summary>
    public float NextScreenOffset { get; set; }

    [SerializeField]
    private string NextMessage = "Next";

    #endregion

    private void Awake()
    {
        GameEvents.Subscribe<GameCompleteEvent>(OnGameComplete);
    }

    private void OnDestroy()
    {
        GameEvents.Unsubscribe<GameCompleteEvent>(OnGameComplete);
    }

    // The outro's rest after the game completed.
    private void OnGameComplete(GameCompleteEvent evt)
    {
        NextScreenOffset = evt.duration - evt.delay;
    }

    protected override void Activate()
    {
        base.Activate();
        // Restarting means a repeated activation sends the message only once, after the latest
        // wait.
        StopCoroutine("NextScreenTimer");
        StartCoroutine("NextScreenTimer");
    }

    private System.Collections.IEnumerator NextScreenTimer()
    {
        Timer t = new Timer(NextScreenOffset);
        while (t)
        {
            yield return null;
        }
        SendEvent(NextMessage);
    }
}
