/*
 * Each frame, computes root motion, converts it from the root node's local space to world space,
 * and passes it and a gravity step to the NavigationEntity; LateUpdate then resets the pelvis
 * position.
 */
using UnityEngine;

public class RMCMover : MonoBehaviour
{
	private Transform _trans;
	private Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}
	
	public RMCComputer rmcComputer;
	
	public NavigationEntity navigationEntity;
	
	public CharacterController characterController;
	
	private Vector3 verticalVelocity = Vector3.zero;

	private void Start()
	{
		rmcComputer.Initialize();
	}
	
	private void Update()
	{
		rmcComputer.ComputeRootMotion();
		Vector3 displacement = rmcComputer.rootNode.TransformDirection(rmcComputer.deltaPosition);
		navigationEntity.Move(displacement);
		
		// Gravity
		Vector3 gravity = CalculateGravity();
		navigationEntity.Move(gravity);
	}

	private void LateUpdate()
	{
		rmcComputer.ResetPelvisPosition();
	}
		
	private Vector3 CalculateGravity()
	{
		verticalVelocity += Physics.gravity * Time.deltaTime;
		// Example: gravity -9.81 and a 0.02 s frame give a velocity of -0.196 and a step of
		// -0.0039. When grounded, the velocity is reset after the step is computed, so one small
		// downward step is still applied each frame.
		Vector3 gravity = verticalVelocity * Time.deltaTime;
		if (characterController.isGrounded)
		{
			verticalVelocity = Vector3.zero;
		}
		return gravity;
	}
}
