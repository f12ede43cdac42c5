/*
 * Serializable description of one mission: id, scene, tile image and toggle, with unlock and
 * completion flags kept in PlayerPrefs under keys built from the numeric id. Title and description
 * are reused localized items whose keys are rebuilt from the id on every read, and Hidden is
 * in-memory state only.
 */
#region Usings

using System;
using UnityEngine;

#endregion

[System.Serializable]
public class MissionInfo : IHidable
{
    public enum Id
    {
        /// <summary>
        /// Values start at 1 and feed every save and localization key, so renumbering a mission
        /// points it at different saved progress and text.
        /// </summary>
        MISSION_1 = 1,
        MISSION_2,
        MISSION_3,
        MISSION_4
    }

	[SerializeField]
    private Id missionId;
	
	[SerializeField]
	private string scene;

    public Texture2D image;
    public UIToggle toggle;
	
	[SerializeField]
	private bool alwaysAvailable;
	
	private bool hidden;

	#region Interface

    public Id MissionId
    {
		get { return missionId; }
    }
	
	public string Scene
	{
		get { return scene; }
	}

    public bool Unlocked
    {
        // alwaysAvailable wins over saved data; otherwise the stored string is parsed, with false
        // when the key is absent, e.g. MISSION_3 reads unlocks_mission_3.
        get { return alwaysAvailable || Boolean.Parse(PlayerPrefs.GetString(String.Format("unlocks_mission_{0}", (int)missionId), "false")); }
        set { PlayerPrefs.SetString(String.Format("unlocks_mission_{0}", (int)missionId), value.ToString()); }
    }

    public bool Completed
    {
        get { return Boolean.Parse(PlayerPrefs.GetString(String.Format("completed_mission_{0}", (int)missionId), "false")); }
        set { PlayerPrefs.SetString(String.Format("completed_mission_{0}", (int)missionId), value.ToString()); }
    }

    #endregion

    #region Data

    private Localization.LocalizedStringItem title = new Localization.LocalizedStringItem("text", String.Empty, StringItem.Effect.ForcedUpper);
    public StringItem Title 
	{ 
		get
		{
			// The 00 format pads to two digits, so MISSION_2 reads missionselect_mission02_name.
			title.key = String.Format("missionselect_mission{0:00}_name", (int)missionId); 
			return title; 
		}
	}

    private Localization.LocalizedStringItem description = new Localization.LocalizedStringItem("text", String.Empty, StringItem.Effect.NoEffect);
    public StringItem Description 
	{ 
		get 
		{ 
			description.key = String.Format("missionselect_mission{0:00}_description", (int)missionId); 
			return description; 
		}
	}

	public bool Hidden
	{ get { return hidden; } set { hidden = value; } }
	
	#endregion
}
