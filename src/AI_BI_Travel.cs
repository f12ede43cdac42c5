/*
 * Holds what an AI travels toward: a navigation target set through SetMoveTarget, a move position
 * only this class can set, and an inPosition flag any caller may write.
 */
using UnityEngine;

public class AI_BI_Travel : AI_BrainInput
{
	private INavigationEntity _moveTarget;
	public INavigationEntity moveTarget { get => _moveTarget; private set => _moveTarget = value; }
	public Vector3 movePosition { get; private set; }
	private bool _inPosition;
	public bool inPosition { get => _inPosition; set => _inPosition = value; }

	public void SetMoveTarget(INavigationEntity moveTarget)
	{
		this.moveTarget = moveTarget;
	}
}
