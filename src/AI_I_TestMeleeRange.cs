/*
 * Carries a serialized RangeObject that describes minimum, sweet and maximum melee distances.
 */
using UnityEngine;

public class AI_I_TestMeleeRange : AI_Info {

	public RangeObject meleeRange;
}

[System.Serializable]
public class RangeObject {
	public float minimumRange = 5f;
	
	public float minSweetRange = 6f;
	public float maxSweetRange = 7f;
	
	public float maximumRange = 8f;
	
	public float sweetSpot {
		get {
			// Half the width of the sweet band; with the defaults 6 and 7 this is 0.5.
			return (maxSweetRange - minSweetRange)/2f;
		}
	}
}
