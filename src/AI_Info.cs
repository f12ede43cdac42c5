/*
 * Empty MonoBehaviour base shared by the AI info components.
 */
using UnityEngine;


public class AI_Info : MonoBehaviour {
}
