using UnityEngine;

using Spaghetti;

/// <summary>
/// When an InterfaceScreen that has this MonoBehaviour is activated, it sets a checkpoint.
/// 
/// This Checkpoint MonoBehaviour should be added to the Checkpoint BranchGraph. It should
/// be added to the GameObject that has the StateMachineRunner attached to it. This will
/// ensure that the Checkpoint script is in the same place in the call stack as all other
/// InterfaceScreens. This is important because it ensures that the order of operations of
/// the InterfaceScreens is not altered.
/// </summary>
public class Checkpoint : MonoBehaviour {
	
	#region Private members

	private InterfaceScreen _levelFlowSegment;
	#endregion

	#region Inspector Fields
	[SerializeField]
	private string CheckpointName = string.Empty;

	#endregion

	#region Properties

	/// <summary>
	/// Caches only an InterfaceScreen that is also an ILevelFlowSegment; otherwise this returns
	/// null and OnEnable throws.
	/// </summary>
	private InterfaceScreen levelFlowSegment {
		get {
			if(_levelFlowSegment == null) {
				InterfaceScreen candidate = GetComponent<InterfaceScreen>();
				if(candidate is ILevelFlowSegment) {
					_levelFlowSegment = candidate;
				}
			}
			return _levelFlowSegment;
		}
	}
	#endregion
	
	#region MonoBehaviour

	private void OnEnable () {
		levelFlowSegment.onActivated += OnSegmentActivated;
	}
	
	private void OnDisable () {
		levelFlowSegment.onActivated -= OnSegmentActivated;
	}
	#endregion
	
	#region Private
	
	/// <summary>
	/// The checkpoint is recorded on every activation, so the latest activation is what
	/// CheckpointChecker finds.
	/// </summary>
	private void OnSegmentActivated (InterfaceScreen segment) {
		FlowEvents.Invoke<CheckpointReachedEvent>(new CheckpointReachedEvent(CheckpointName));
	}
	#endregion
}
