/*
 * A GUI interface screen that adds nothing to its base behaviour.
 */
using UnityEngine;
using Spaghetti;

public class ControlsScreen : GUIInterfaceScreen
{
}
