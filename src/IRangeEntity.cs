using UnityEngine;

/// <summary>
/// Something the RangeSystem tracks: a sleeper with a range, or an activator that wakes it.
/// </summary>
public interface IRangeEntity
{
	Vector3 position { get; }
	float range { get; }
	void OnEnterRange(IRangeEntity other);
	void OnExitRange(IRangeEntity other);
}
