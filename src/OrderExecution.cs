/*
 * Holds an inspector list of character states and turns it into an OrderDescription that lists
 * their runtime types in list order; GetDescription leaves owner unset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SpaghettiMachine;

[Serializable]
public class OrderExecution
{
	[SerializeField]
	private List<CharacterState> _behaviours = new List<CharacterState>();
	public List<CharacterState> behaviours => _behaviours;
	
	public OrderDescription GetDescription()
	{
		var desc = new OrderDescription();
		for (int i = 0; i < behaviours.Count; i++)
		{
			desc.behaviours.Add(behaviours[i].GetType());
		}
		return desc;
	}
}

[Serializable]
public class OrderDescription
{
	public GameObject owner;
	public List<Type> behaviours = new List<Type>();
}
