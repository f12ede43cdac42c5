// Stand-in for NGUI-style UIProgressBar: the filled fraction and the overlay tint (kept as state).
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public float primaryProgress;
	public Color overlayColor;
}
