using UnityEngine;

/// <summary>
/// Changes a hit on its way (headshots, backstabs, critical strikes, ...).
/// </summary>
public abstract class DamageModifier : MonoBehaviour
{
	public abstract DamageInfo Modify(DamageInfo damageInfo);
}
