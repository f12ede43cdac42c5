/*
 * Subclass of StateMachine that adds no members of its own.
 */
using UnityEngine;

public class AI_StatePrioritizer : StateMachine {
}
