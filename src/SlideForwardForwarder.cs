/*
 * Turns a text command into a slide along the character's ground-plane forward. SlideForward
 * parses a "distance|duration" string and runs the A_Slide action found under the character root.
 * It logs a message when either number fails to parse.
 */
using UnityEngine;

public class SlideForwardForwarder : MonoBehaviour
{
    private CharacterRoot _characterRoot;
    private A_Slide _slideAction;

    private CharacterRoot characterRoot
    {
        get
        {
            // Both lookups are cached; the slide action is searched under the CharacterRoot found
            // in the parents.
            return _characterRoot = _characterRoot ?? transform.GetComponentInParents<CharacterRoot>();
        }
    }

    private A_Slide slideAction
    {
        get
        {
            return _slideAction = _slideAction ?? characterRoot.GetComponentInChildren<A_Slide>();
        }
    }

    /// <summary>
    /// Example: "2.5|0.3" splits into distance 2.5 and duration 0.3; input without a '|' only logs
    /// a message.
    /// </summary>
    void SlideForward(string input)
    {
        if (input.Contains("|"))
        {
            var parts = input.Split(new[] { "|" }, System.StringSplitOptions.RemoveEmptyEntries);
            var distanceString = parts[0];
            var durationString = parts[1];

            float distance, duration;
            if (float.TryParse(distanceString, out distance))
            {
                if (float.TryParse(durationString, out duration))
                {
                    // Uses the root's forward flattened by FlattenY, so the slide stays on the
                    // ground plane.
                    slideAction.Act(characterRoot.trans.forward.FlattenY(), distance, duration);
                }
                else
                {
                    Debug.Log("Found distance, but couldn't parse Duration!");
                }
            }
            else
            {
                Debug.Log("Couldn't parse Distance!");
            }
        }
        else
        {
            Debug.Log("Invalid input data!");
        }
    }
}
