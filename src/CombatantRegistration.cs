using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Knows every combatant in the scene (on the object tagged "CombatantRegistration").
/// </summary>
public class CombatantRegistration : MonoBehaviour
{
	private List<Combatant> combatants = new List<Combatant>();

	public void Register(Combatant combatant)
	{
		combatants.Add(combatant);
	}

	public void Unregister(Combatant combatant)
	{
		combatants.Remove(combatant);
	}

	/// <summary>
	/// The living combatants of every other faction.
	/// </summary>
	public List<Combatant> GetOpposingForce(int faction)
	{
		return combatants.FindAll(c => c.entity.faction != faction && c.gameStatus == CharacterGameStatus.active);
	}
}
