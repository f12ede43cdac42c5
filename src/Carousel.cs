/*
 * Keeps a serialized array and a selected index; setting the index through SelectElement or a
 * subclass calls OnSelectionChanged, and SelectedElement reads the array at that index.
 */
using UnityEngine;

/// <summary>
/// A list of elements of which one is selected.
/// </summary>
public abstract class Carousel<T> : MonoBehaviour
{
	[SerializeField]
	private T[] elements;

	private int selectedIndex;

	public T[] Elements
	{
		get { return elements; }
	}

	public virtual int SelectedIndex
	{
		get { return selectedIndex; }
		protected set
		{
			selectedIndex = value;
			// This runs after the field is stored, so an override already sees the new index.
			OnSelectionChanged();
		}
	}

	public T SelectedElement
	{
		get { return Elements[SelectedIndex]; }
	}

	public void SelectElement(int index)
	{
		SelectedIndex = index;
	}

	protected virtual void OnSelectionChanged()
	{
	}
}
