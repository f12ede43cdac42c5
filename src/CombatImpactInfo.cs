using UnityEngine;

/// <summary>
/// Where a hit landed and the direction it pushed.
/// </summary>
public struct CombatImpactInfo
{
	public Vector3 impactPoint;
	public Vector3 impactVector;

	public CombatImpactInfo(Vector3 impactPoint, Vector3 impactVector)
	{
		this.impactPoint = impactPoint;
		this.impactVector = impactVector;
	}
}
