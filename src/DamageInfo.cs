/// <summary>
/// One hit: what it deals, who dealt and took it, where it landed, and how it resolved.
/// </summary>
[System.Serializable]
public class DamageInfo
{
	public DamageType damageType;
	public float damage;
	public float effectiveDamage;
	public DamageResult damageResult;
	public bool canBeBlocked = true;
	public bool instantKill;
	public float pushbackDistance;
	public HitDirection hitDirection;
	public CombatImpactInfo impactInfo;
	public Combatant damager;
	public Combatant victim;

	public DamageInfo(DamageType damageType, float damage)
	{
		this.damageType = damageType;
		this.damage = damage;
	}

	public bool blocked
	{
		get { return damageResult == DamageResult.Blocked; }
	}

	public DamageInfo Copy()
	{
		return (DamageInfo)MemberwiseClone();
	}
}
