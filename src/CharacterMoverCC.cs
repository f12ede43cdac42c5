using UnityEngine;

/* Moves the character by moving the CharacterController component */
public class CharacterMoverCC : MonoBehaviour
{
	// Inspector
	[SerializeField]
	private CharacterController characterController;
	[SerializeField]
	private NavigationEntity navigationEntity;
	
	// Internal
	private Vector3 displacement = Vector3.zero;
		
	private void LateUpdate()
	{
		// Adds the frame's navigation displacement in a single Move call.
		displacement += navigationEntity.displacement;
		characterController.Move(displacement);
		// Cleared each frame so displacement never carries over.
		displacement = Vector3.zero;
	}
}
