using UnityEngine;
using System.Collections;

public class DebugMenu : UnitySingleton<DebugMenu>
{
	private const float MENU_WIDTH = 0.95f;
	private const float MENU_HEIGHT = 0.95f;

	private const float HOLD_TIME = 3f;

	private const float baseDPI = 110f;
	private const float editorDPI = 110f;

	private bool _showMenu;

	[SerializeField]
	private bool enableFoldout = true;
	[SerializeField]
	private string version;

	[SerializeField]
	private bool dontDestroyOnLoad = true;

	[SerializeField]
	private DebugMenuComponent[] debugMenus;

	[SerializeField]
	private GUIStyle versionStyle;

	private int menuIndex;
	private float startTime;
	private float menuSlideTime;

	private bool showMenu
	{
		get { return _showMenu; }
		// Acts only on a change, so the pause modifier is added or removed once per open or close.
		set
		{
			if(value != _showMenu)
			{
				_showMenu = value;
				if(_showMenu)
				{
					TimeManager.AddPauseTimeModifier(this);
					StartCoroutine(MoveTo(1f));
				}
				else
				{
					TimeManager.RemoveTimeModifier(this);
					StartCoroutine(MoveTo(0f));
				}
			}
		}
	}

	private float screenYPosOffset
	{
		// Maps slide progress 0..1 to a vertical offset from -Screen.height (fully above the
		// screen) to 0 (in place), eased in and out.
		get { return -Screen.height + Screen.height * Easing.EaseInOutQuad(0f, 1f, menuSlideTime); }
	}

	private static GameObject instance;

	private float dpiMultiplier
	{
		get { return deviceDPI / baseDPI; }
	}

	private float deviceDPI
	{
		get
		{
			// Used when Screen.dpi reports 0 or less. With both fallbacks equal to baseDPI,
			// dpiMultiplier is then 1.
			return Screen.dpi > 0 ? Screen.dpi : Application.isEditor ? editorDPI : baseDPI;
		}
	}

	protected override void Awake()
	{
		if(dontDestroyOnLoad)
			DontDestroyOnLoad(gameObject);

		//Scale font size based on device pixel density
		versionStyle.fontSize = Mathf.FloorToInt(16 * dpiMultiplier);

		//This purely gets done for the singleton pattern check to destroy duplicates
		base.Awake();
	}

	int prevFrame;

	protected void Update()
	{
		// Work is done once per rendered frame, and a second call in the same frame returns early,
		// so a key release is not handled twice.
		if(Time.renderedFrameCount == prevFrame)
			return;
		
		if(enableFoldout && Input.GetKeyUp(KeyCode.I))
		{
			showMenu = !showMenu;
		}

		if(enableFoldout && Input.touchCount == 3)
		{
			// The hold timer starts when the third touch begins and uses real time. Once the menu
			// opens, startTime is reset, and further holds change nothing until it is closed.
			if(Input.GetTouch(2).phase == TouchPhase.Began)
			{
				startTime = Time.realtimeSinceStartup;
			}
			else if(Time.realtimeSinceStartup - startTime > HOLD_TIME)
			{
				showMenu = true;
				startTime = 0;
			}
		}

		prevFrame = Time.renderedFrameCount;
	}

	protected void OnGUI()
	{	
		GUI.depth = -100000;

		if(menuSlideTime > 0f)
		{
			// Centers the panel; with a 0.95 size, each side has a 2.5% margin.
			var xPercent = (1f - MENU_WIDTH) / 2f;
			var yPercent = (1f - MENU_HEIGHT) / 2f;
			var baseRect = new Rect(Screen.width * xPercent, Screen.height * yPercent + screenYPosOffset
				, Screen.width * MENU_WIDTH, Screen.height * MENU_HEIGHT);

			GUI.Box(baseRect, string.Empty);
			GUI.Box(baseRect, string.Empty);
			GUI.Box(baseRect, string.Empty);

			GUILayout.BeginArea(baseRect);
			GUILayout.BeginHorizontal();
			var theme = GUI.backgroundColor;
			for(int i = 0; i < debugMenus.Length; i++)
			{
				GUI.backgroundColor = menuIndex == i ? new Color(0.9f, 1f, 0.9f, 1f) : new Color(0.6f, 0.5f, 0.5f, 1f);
				if(GUILayout.Button(debugMenus[i].TabName, GUILayout.Height(0.1f * Screen.height)))
					menuIndex = i;
			}
			GUI.backgroundColor = theme;

			if(GUILayout.Button("X", GUILayout.Width(0.1f * Screen.height), GUILayout.Height(0.1f * Screen.height)))
			{
				showMenu = false;
			}
			GUILayout.EndHorizontal();

			// debugMenus must be non-empty, since menuIndex starts at 0 and is indexed directly.
			debugMenus[menuIndex].DrawGUI();

			GUILayout.EndArea();
			// While the menu is visible, input events are consumed so GUI drawn beneath it does
			// not react to them. Repaint and layout events pass through.
			if(Event.current.type != EventType.Repaint && Event.current.type != EventType.Layout)
				Event.current.Use();
		}

		DisplayVersion();
	}

	private IEnumerator MoveTo(float target)
	{
		// Lerps from the current slide value, so reversing in mid-slide continues from the panel's
		// present position.
		Timer t = new Timer(0.5f, true);
		float origValue = menuSlideTime;

		while(t)
		{
			menuSlideTime = Mathf.Lerp(origValue, target, t.progress);
			yield return null;
		}

		menuSlideTime = target;
	}

	private void DisplayVersion()
	{
		if(string.IsNullOrEmpty(version) || Event.current.type != EventType.Repaint)
			return;

		// Draws the label four times. With dpiMultiplier 1, i=3,2,1 are drawn in black with size
		// offsets (1,1), (0,1) and (1,0), then i=0 in white with none. The offsets widen the rect
		// rather than move it, so the shadow shifts only for styles not aligned to the top-left.
		for(int i = 3; i >= 0; i--)
		{
			GUI.color = (i == 0) ? Color.white : Color.black;
			int x = Mathf.FloorToInt((i % 2f) * dpiMultiplier);
			int y = Mathf.FloorToInt((i / 2f) * dpiMultiplier);

			GUI.Label(new Rect(0, 0, Screen.width + x, Screen.height + y), version, versionStyle);
		}
	}
}
