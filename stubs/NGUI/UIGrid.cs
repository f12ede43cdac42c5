// Stand-in for NGUI's UIGrid: lays its active children out one cell apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	[SerializeField] private Vector2 cellOffset;

	public void Reposition()
	{
		int index = 0;
		foreach(Transform child in transform)
		{
			if(!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(cellOffset.x * index, cellOffset.y * index, 0f);
			index++;
		}
	}
}
