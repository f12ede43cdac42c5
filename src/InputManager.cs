using UnityEngine;

/// <summary>
/// The player's input from the keyboard and the on-screen joystick and buttons, read as axes and presses.
/// </summary>
public class InputManager : MonoBehaviour
{
	[SerializeField]
	private VirtualJoystick joystick;

	[SerializeField]
	private VirtualButton attackButton;

	[SerializeField]
	private VirtualButton blockButton;

	[SerializeField]
	private VirtualButton rageButton;

	[SerializeField]
	private VirtualButton shieldBashButton;

	[SerializeField]
	private KeyCode attackKey = KeyCode.Space;

	[SerializeField]
	private KeyCode blockKey = KeyCode.LeftShift;

	[SerializeField]
	private KeyCode rageKey = KeyCode.R;

	[SerializeField]
	private KeyCode shieldBashKey = KeyCode.E;

	private int attackFrame = -1;
	private int rageFrame = -1;
	private int shieldBashFrame = -1;

	/// <summary>
	/// True on the frame the attack key or button goes down.
	/// </summary>
	public bool AttackDown
	{
		get { return Input.GetKeyDown(attackKey) || attackFrame == Time.frameCount; }
	}

	/// <summary>
	/// True on every frame the block key or button is held.
	/// </summary>
	public bool BlockDown
	{
		get { return Input.GetKey(blockKey) || (blockButton != null && blockButton.pressed); }
	}

	public bool RageDown
	{
		get { return Input.GetKeyDown(rageKey) || rageFrame == Time.frameCount; }
	}

	public bool ShieldBashDown
	{
		get { return Input.GetKeyDown(shieldBashKey) || shieldBashFrame == Time.frameCount; }
	}

	private void Start()
	{
		if (attackButton != null)
		{
			attackButton.onButtonDown += () => attackFrame = Time.frameCount;
		}
		if (rageButton != null)
		{
			rageButton.onButtonDown += () => rageFrame = Time.frameCount;
		}
		if (shieldBashButton != null)
		{
			shieldBashButton.onButtonDown += () => shieldBashFrame = Time.frameCount;
		}
	}

	/// <summary>
	/// "Horizontal" (A/D, arrows) or "Vertical" (W/S, arrows) plus the joystick, clamped to -1..1.
	/// </summary>
	public float GetAxis(string axisName)
	{
		Vector2 stick = joystick != null ? joystick.input : Vector2.zero;
		float value = 0f;
		if (axisName == "Horizontal")
		{
			value = KeyAxis(KeyCode.D, KeyCode.A) + KeyAxis(KeyCode.RightArrow, KeyCode.LeftArrow) + stick.x;
		}
		else if (axisName == "Vertical")
		{
			value = KeyAxis(KeyCode.W, KeyCode.S) + KeyAxis(KeyCode.UpArrow, KeyCode.DownArrow) + stick.y;
		}
		return Mathf.Clamp(value, -1f, 1f);
	}

	private static float KeyAxis(KeyCode positive, KeyCode negative)
	{
		return (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f);
	}
}
