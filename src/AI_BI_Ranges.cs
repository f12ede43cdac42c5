/*
 * Serves range definitions by type from a dictionary built from the inspector list on the first
 * lookup; a type with no entry gives null.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_BI_Ranges : AI_BrainInput
{
	public List<RangeDefinition> rangeDefinitions;
	
	private Dictionary<RangeDefinitionType, RangeDefinition> _rangeDict;
	
	private Dictionary<RangeDefinitionType, RangeDefinition> rangeDict
	{
		get
		{
			if (_rangeDict == null)
			{
				_rangeDict = new Dictionary<RangeDefinitionType, RangeDefinition>();
				// The dictionary is built once, so later edits to the list are not seen, and a
				// repeated rangeType makes Dictionary.Add throw.
				foreach (var range in rangeDefinitions)
				{
					_rangeDict.Add(range.rangeType, range);
				}
			}
			return _rangeDict;
		}
	}

	public RangeDefinition GetRangeDefinition(RangeDefinitionType rangeDefinitionType)
	{
		if (!rangeDict.ContainsKey(rangeDefinitionType))
		{
			return null;
		}
		
		return rangeDict[rangeDefinitionType];
	}
}
