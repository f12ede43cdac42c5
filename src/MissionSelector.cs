/*
 * Mission carousel over serialized MissionInfo elements, shown as tiles in a grid that a centering
 * component scrolls through. Every enable first unlocks missions that follow completed ones, while
 * tiles, lock overlays and event hooks are built only on the first call. Selection flows from
 * toggle clicks and finished centering into the SelectedIndex setter, which recenters, ticks the
 * toggle and announces the change through a flow event, the local event and the base class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionSelector : Carousel<MissionInfo>
{
    #region Private Variables

    [SerializeField]
    private UIGrid scrollGrid;

    [SerializeField]
    private UICenterOnChild centerOnChild;

    [SerializeField]
    private GameObject levelPrefab;

    [SerializeField]
    private GameObject lockPrefab;

    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UILabel indexLabel;

    [SerializeField]
    private Shader grayShader;

    /// <summary>
    /// Maps each element to its tile so the SelectedIndex setter can center the tile for an index.
    /// </summary>
    private Dictionary<MissionInfo, GameObject> tiles = new Dictionary<MissionInfo, GameObject>();

    private bool initialized = false;

    #endregion

    #region Events

    /// <summary>
    /// Starts with an empty handler so it can be invoked without a null check.
    /// </summary>
    public event Action onSelectionChanged = delegate { };

    #endregion

    #region Interface

    private void OnEnable()
    {
        // Each visit to the mission select shows the selector, which unlocks from saved progress.
        Initialize();
    }

    public override int SelectedIndex
    {
        get 
        {
            GameObject centeredObject = centerOnChild.centeredObject;
            if (centeredObject == null)
            {
                // Before anything is centered the first element counts as selected.
                return 0;
            }
            else
            {
                MissionInfoContainer missionInfoContainer = centeredObject.GetComponent<MissionInfoContainer>();
                // Gives -1 if the centered tile's mission is not among the elements.
                return Array.IndexOf(Elements, missionInfoContainer.missionInfo);
            }
        }
        protected set 
        {
            centerOnChild.centeredObject = tiles[Elements[value]];
            Elements[value].toggle.value = true;
            OnSelectionChanged();
        }
    }

    public bool IsFirst
    {
        get { return SelectedIndex == 0; }
    }

    public bool IsLast
    {
        get { return SelectedIndex == Elements.Length - 1; }
    }

    public void Initialize()
    {
        CheckAndUnlockMissions();

        // Unlocking runs on every call, but the tiles below are built once, so lock overlays and
        // gray shading reflect unlock state at that first build.
        if (initialized)
        {
            return;
        }
        initialized = true;

        tiles.Clear();
        foreach (MissionInfo missionInfo in Elements)
        {
            GameObject instance = Instantiate(levelPrefab) as GameObject;
            instance.transform.parent = scrollGrid.transform;
            instance.transform.localScale = Vector3.one;
            instance.transform.localPosition = Vector3.zero;
            instance.GetComponent<UITexture>().mainTexture = missionInfo.image;

            if (!missionInfo.Unlocked)
            {
                GameObject lockInstance = Instantiate(lockPrefab) as GameObject;
                lockInstance.transform.parent = instance.transform;
                lockInstance.transform.localScale = Vector3.one;
                lockInstance.transform.localPosition = Vector3.zero;

                // Gives this tile its own copy of the material before switching it to the gray
                // shader.
                instance.GetComponent<UITexture>().material = new Material(instance.GetComponent<UITexture>().material);
                instance.GetComponent<UITexture>().shader = grayShader;
            }

            instance.GetComponent<MissionInfoContainer>().missionInfo = missionInfo;
            instance.name = missionInfo.MissionId.ToString();
            tiles.Add(missionInfo, instance);

            // Clicking a mission's toggle routes to OnToggle, which selects that mission.
            missionInfo.toggle.onToggleClicked += OnToggle;
        }

        scrollGrid.Reposition();

        centerOnChild.onFinishedEvent += OnFinished;

        OnSelectionChanged();
    }

    private void OnToggle(UIToggle toggle)
    {
        foreach (MissionInfo missionInfo in Elements)
        {
            if (missionInfo.toggle == toggle)
            {
                SelectedIndex = Array.IndexOf(Elements, missionInfo);
            }
        }
    }

    /// <summary>
    /// When centering settles, the tile it stopped on becomes the selection; the setter then
    /// recenters it and raises the change.
    /// </summary>
    private void OnFinished()
    {
        MissionInfoContainer mic = centerOnChild.centeredObject.GetComponent<MissionInfoContainer>();
        
        SelectedIndex = Array.IndexOf(Elements, mic.missionInfo);
    }

    public MissionInfo GetNext(MissionInfo current)
    {
        // Index stays 0 when current is not found, so an unknown mission yields the first element;
        // with four missions and current MISSION_4 at index 3, index becomes 4 and null is
        // returned.
        int index = 0;
        for (int i = 0; i < Elements.Length; i++)
        {
            if (current.MissionId == Elements[i].MissionId)
            {
                index = i + 1;
            }
        }

        if (index < Elements.Length)
        {
            SelectElement(index);
            return SelectedElement;
        }

        return null;
    }

    protected override void OnSelectionChanged()
    {
        titleLabel.text = SelectedElement.Title;
        FlowEvents.Invoke(new MissionSelectedEvent(SelectedElement));
        onSelectionChanged();
        base.OnSelectionChanged();
    }

    private void CheckAndUnlockMissions()
    {
        // Unlocks each mission that directly follows a completed one and never locks any: if
        // MISSION_1 is completed, MISSION_2 becomes unlocked even if MISSION_2 itself is not.
        // Element order, not id order, decides what follows.
        bool shouldUnlock = false;
        for (int i = 0; i < Elements.Length; i++)
        {
            MissionInfo missionInfo = Elements[i];

            if (shouldUnlock)
            {
                missionInfo.Unlocked = true;
            }

            shouldUnlock = missionInfo.Completed;
        }
    }
    #endregion

}
