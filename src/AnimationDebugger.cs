/*
 * Draws an in-game overlay of the states on the first Animation found on this object or its
 * children. Watched states come in sets, each with its own color, and each state gets one 20-pixel
 * bar. Awake can replace the sets with a single set holding every state, and the component
 * destroys itself outside the editor. Each OnGUI pass first fits the color list to the set count.
 * It then draws a background, a bar filled by weight, and labels for layer, weight, normalized
 * time and name. Last, it can re-sort each set's names by layer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationDebugger : MonoBehaviour
{
    [System.Serializable]
    public class AnimationSet
    {
        public List<string> animations = new List<string>();
    }
    
    public List<AnimationSet> animationSetsToWatch = new List<AnimationSet>();
    public float backgroundAlpha = 0.3f;
    public List<Color> colors = new List<Color>();
    public bool monitorAllAnimations = true;
    public bool sortByLayer = true;


    /// <summary>
    /// Cached on first access. While it stays null, every access searches the children again.
    /// </summary>
    Animation _animations;
    Animation animations
    {
        get
        {
            if (_animations == null)
            {
                _animations = gameObject.GetComponentInChildren<Animation>();
            }
            return _animations;
        }
    }

    void Awake()
    {
        if (monitorAllAnimations)
        {
            MonitorAllStates();
        }
        if (!Application.isEditor)
        {
            Destroy(this);
        }
    }

    void MakeColors()
    {
        // Keeps exactly one color per set, matched by index. For example, 5 colors and 3 sets drop
        // the last 2. Too few colors are filled with random opaque ones, and any existing colors
        // keep their index.
        if (colors.Count > animationSetsToWatch.Count)
        {
            colors.RemoveRange(animationSetsToWatch.Count, colors.Count - animationSetsToWatch.Count);
        }
        else
        {
            while (colors.Count < animationSetsToWatch.Count)
            {
                colors.Add(Imaging.randomOpaqueColor);
            }
        }
    }

    void OnGUI()
    {
        if (animations == null || animationSetsToWatch.Count == 0) { return; }
        MakeColors();
        // The row spans the screen width minus a 5-pixel margin on each side. Each drawn state
        // moves it down 21 pixels, which is its height plus a 1-pixel gap.
        Rect r = new Rect(5, 5, Screen.width - 10, 20);

        for (int j = 0; j < animationSetsToWatch.Count; j++)
        {
            Color c = colors[j];
            AnimationSet a = animationSetsToWatch[j];
            foreach (string animName in a.animations)
            {
                // A name with no matching state gives null and is skipped.
                AnimationState state = animations[animName];
                if (state == null) { continue; }
                Color b = c;
                b.a = backgroundAlpha;
                GUI.color = b;
                GUI.DrawTexture(r, Imaging.blankTexture);
                // The weight bar is twice as opaque as its background (0.6 with the default 0.3).
                // Its width is the full width times the weight, so a weight of 0.5 fills half the
                // row.
                b.a *= 2;
                GUI.color = b;
                GUI.DrawTexture(new Rect(r.x, r.y, r.width * state.weight, r.height), Imaging.blankTexture);
                // Label text is white while the state plays and black otherwise.
                GUI.color = animations.IsPlaying(animName) ? Color.white : Color.black;
                Rect inner = r;
                inner.x += 10;
                GUI.Label(inner, "L: " + state.layer.ToString("00"));
                inner.x += 70;
                GUI.Label(inner, "W: " + state.weight.ToString("#0.000"));
                inner.x += 90;
                GUI.Label(inner, "NT: " + state.normalizedTime.ToString("#0.000"));
                inner.x += 95;
                GUI.Label(inner, state.name);
                r.y += r.height + 1;
            }
        }
        // Sorting runs after drawing, so the new order first shows on the next OnGUI call.
        if (sortByLayer)
        {
            SortByLayer(animationSetsToWatch);
        }
    }

    public void MonitorAllStates()
    {
        if (animations == null) { return; }
        AnimationSet set = new AnimationSet();
        // Enumerating the Animation yields its AnimationStates. The resulting set replaces every
        // existing set.
        foreach (AnimationState state in animations)
        {
            set.animations.Add(state.name);
        }
        animationSetsToWatch.Clear();
        animationSetsToWatch.Add(set);
    }

    public void SortByLayer(IEnumerable<AnimationSet> sets)
    {
        foreach (AnimationSet set in sets)
        {
            set.animations.Sort(LayerSorter);
        }
    }

    /// <summary>
    /// Higher layers first; equal layers by name; names with no state last.
    /// </summary>
    int LayerSorter(string animA, string animB)
    {
        AnimationState stateA = animations[animA];
        AnimationState stateB = animations[animB];
        // Because false sorts before true, names that have no state go after found ones. Two
        // missing names compare equal.
        if (stateA == null || stateB == null) { return (stateA == null).CompareTo(stateB == null); }
        // The operands are swapped to give descending order, so layer 2 sorts before layer 0.
        int result = stateB.layer.CompareTo(stateA.layer);
        if (result == 0)
        {
            return stateA.name.CompareTo(stateB.name);
        }
        return result;
    }
}
