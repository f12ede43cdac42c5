// Stand-in for NGUI's UISprite: its opacity (kept as state).
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public float alpha = 1f;
}
