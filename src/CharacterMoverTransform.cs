using UnityEngine;

/* Moves the character by moving the trasform component */
public class CharacterMoverTransform : MonoBehaviour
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
	
	[SerializeField]
	private NavigationEntity navigationEntity;
	
	private Vector3 lastDelta = Vector3.zero;
	
	private void LateUpdate()
	{
		Move(navigationEntity.displacement);
	}
	
	public void Move(Vector3 delta)
	{
		// Break NavigationEntity API a little while.
		if (Vector3.Dot(delta, lastDelta) < 0f)
		{
			delta = navigationEntity.CalculateClampedVector(lastDelta*0.3f);
		}
		// Stores the delta that was actually applied, not the one requested.
		lastDelta = delta;
		
		trans.position += delta;
	}
}
