/*
 * Names each enemy object from a fixed list without repeats. Once every name has been used, all
 * the taken names move back into the pool, so a name repeats only after all the others have been
 * given out in that round.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyNames : MonoBehaviour {

	private static string[] names = new string[] {
		"Walther", "Karl", "Heinrich", "Wilhelm", "Hans", "Ernst", "Otto", "Paul", "Friedrich", "Hermann",
		"Maximilian", "Reiner", "Gerhard", "Lukas", "Willi", "Max", "Jürgen", "Georg", "Günther", "Horst",
		"Pluskat", "Joachim", "Fritz", "Scheissmeister", "Schwammkopf"
		
	};
	
	private static List<string> available;
	private static List<string> taken;
	
	private static bool rename = true;
	
	private static List<string> del = new List<string>();
	
	void Awake () {
		name = GiveName(gameObject);
	}
	
	
	public static string GiveName (GameObject go) {
		if (!rename) return go.name;
		if (available == null) {
			available = new List<string>();
			foreach (string n in names) {
				available.Add(n);
			}
		}
		if (taken == null) taken = new List<string>();
		
		string name = available.PickRandom();
		available.Remove(name);
		taken.Add(name);
		
		if (available.Count == 0) {
			
			foreach (string tn in taken) {
				available.Add(tn);
			}
			
			// The taken names are copied to del first, and the removal loop walks del, so taken is
			// never changed while it is being enumerated.
			del.Clear();
			foreach (string tn in taken) {
				del.Add(tn);
			}
			foreach (string d in del) {
				taken.Remove(d);
			}
		}
		
		
		return name;
	}
}
