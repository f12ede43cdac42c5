/*
 * Shows the score and a transient increment line: enabling resets the score to 0 and clears the
 * increment, and each ScoreChangedEvent sets the new total, writes the localized increment with
 * its points, plays every child UIAnimationPlayer and clears the increment two seconds later.
 */
using System.Collections;
using UnityEngine;

public class ScoreUpdater : MonoBehaviour
{
    #region Editor parameters
    [SerializeField]
    private UILabel scoreLabel;

    [SerializeField]
    private UILabel incrementLabel;
    #endregion

    #region MonoBehaviour

    private void OnEnable()
    {
        scoreLabel.SetParameter("score", new UnlocalizedStringItem("0"));
        incrementLabel.text = new UnlocalizedStringItem(string.Empty);

        GameEvents.Subscribe<ScoreChangedEvent>(HandleScore);
    }
    
    private void OnDisable()
    {
        GameEvents.Unsubscribe<ScoreChangedEvent>(HandleScore);
    }
    #endregion

    #region Interface

    private void HandleScore(ScoreChangedEvent evt)
    {
        // Cancels the pending clear so the increment of the latest change stays its full two
        // seconds; starting by name is what lets it be stopped by name.
        StopCoroutine("WipeIncrement");

        scoreLabel.SetParameter("score", new UnlocalizedStringItem(evt.number.ToString()));

        Localization.LocalizedStringItem incrementOutput = new Localization.LocalizedStringItem("text", "hud_score_addition");
        incrementOutput.SetParameter("points", new UnlocalizedStringItem(evt.delta.ToString()));
        incrementLabel.text = incrementOutput;

        UIAnimationPlayer[] animationPlayers = GetComponentsInChildren<UIAnimationPlayer>();
        foreach (UIAnimationPlayer player in animationPlayers)
        {
            player.Play();
        }

        StartCoroutine("WipeIncrement");
    }

    private IEnumerator WipeIncrement()
    {
        yield return new WaitForSeconds(2f);

        incrementLabel.text = new UnlocalizedStringItem(string.Empty);
    }
    #endregion
}
