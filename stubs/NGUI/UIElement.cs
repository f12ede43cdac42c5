// Stand-in for the UI kit's UIElement: a widget's local bounds, and a hook when they change.
using UnityEngine;

public class UIElement : MonoBehaviour
{
	[SerializeField] private Bounds bounds;

	public Bounds Bounds
	{
		get { return bounds; }
	}

	public virtual void MarkAsChanged()
	{
	}
}
