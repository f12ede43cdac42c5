using UnityEngine;

/// <summary>
/// Root motion: how far the animation moved the character this frame, in rootNode space.
/// </summary>
public class RMCComputer : MonoBehaviour
{
	public Transform rootNode;

	public Vector3 deltaPosition { get; private set; }

	public void Initialize()
	{
		throw new System.NotImplementedException();
	}

	public void ComputeRootMotion()
	{
		throw new System.NotImplementedException();
	}

	public void ResetPelvisPosition()
	{
		throw new System.NotImplementedException();
	}
}
