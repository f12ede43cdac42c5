/*
 * Chooses a locomotion animation for a character from its measured velocity and cross-fades the
 * mapped animator to it. Start finds the MappedAnimation in the children, builds a VelocityTracker
 * on the transform, and starts the CheckState coroutine, which runs once per frame. On each pass
 * it reads the tracked velocity and classifies it with FindSpeed, which uses GetWalkDirection to
 * get the direction relative to facing. SwitchTo then cross-fades only when that class differs
 * from the one last played. Forget pauses classification for a number of frames, and prevForward,
 * stored at the end of each pass, lets FindSpeed detect turning on the spot.
 */
using UnityEngine;
using System.Collections;

public class AIMovementAnimation : MonoBehaviour {
	private MappedAnimation animator;
	private AI_A_Grounding grounding;
	
	public string walkAnimation, runAnimation, idleAnimation, walkBackAnimation, strafeLeftAnimation, strafeRightAnimation;
	public string jumpUp, fallDown;
	public string rotateIdle;
	
	public bool allowStrafe, allowBackward, allowRotate;
	
	public float idleThreshold = 0.1f;
	public float walkThreshold = 2f;
	public float strafeThreshold = 0.7f;
	
	private VelocityTracker velocityTracker;
	private Vector3 velocity;
	
	public enum SpeedType {
		none,
		idle,
		walk,
		run,
		walkBack,
		strafeRight,
		strafeLeft,
		rotateIdle,
	}
	private SpeedType current = SpeedType.idle;
	public SpeedType currentAnimation {
		get { return current; }
	}
	/// <summary>
	/// The class SwitchTo last cross-faded to. CheckState sets it to none while the component is
	/// disabled, so the first enabled frame afterwards always cross-fades again.
	/// </summary>
	private SpeedType runningAnimation;
	/// <summary>
	/// Frames left during which CheckState skips classification. It counts down by one on each
	/// enabled frame.
	/// </summary>
	private int forget;
	
	public enum WalkDirection {
		forward, backward, left, right
	}
	
	protected enum JumpDirection {
		none, up, down
	}
	
	private Transform _trans;
	private Transform trans {
		get {
			if (_trans == null) {
				_trans = transform;
			}
			return _trans;
		}
	}
	
	void Start () {
		animator = GetComponentInChildren<MappedAnimation>();
		velocityTracker = new VelocityTracker(trans, true);
		animator.CrossFade(idleAnimation, 0.3f);
		StartCoroutine("CheckState");
	}
	
	void OnDrawGizmos () {
		GizmosUtils.DrawArrowXZ(trans.position, trans.forward);
		Gizmos.color = Color.cyan;
		GizmosUtils.DrawArrowXZ(trans.position, velocity.normalized);
	}
	
	protected SpeedType FindSpeed (Vector3 velocity) {
		Vector3 moveDirection = velocity.FlattenY().normalized;
		WalkDirection walkDirection = GetWalkDirection(moveDirection);
		
		float sqrMagnitude = velocity.sqrMagnitude;
		
		// Speeds are compared squared to avoid a square root. With idleThreshold 0.1, any squared
		// magnitude under 0.01 counts as idle.
		if (sqrMagnitude < idleThreshold * idleThreshold) {
			if (allowRotate) {
				
				// Rate of change of the facing vector per second since the previous frame. When it
				// exceeds 0.05, turning in place plays rotateIdle instead of idle.
				Vector3 deltaForward = (trans.forward - prevForward) / Time.deltaTime;
				if (deltaForward.magnitude > 0.05f) {
					return SpeedType.rotateIdle;
				}
				else {
					return SpeedType.idle;
				}
				
			}
			else {
				return SpeedType.idle;
			}
		}
		else if (sqrMagnitude < walkThreshold * walkThreshold) {
			if (walkDirection == WalkDirection.forward) {
				return SpeedType.walk;
			}
			else if (walkDirection == WalkDirection.backward) {
				return SpeedType.walkBack;
			}
			else if (walkDirection == WalkDirection.right) {
				return SpeedType.strafeRight;
			}
			else if (walkDirection == WalkDirection.left) {
				return SpeedType.strafeLeft;
			}
			return SpeedType.walk;
		}
		else {
			if (walkDirection == WalkDirection.forward) {
				return SpeedType.run;
			}
			else if (walkDirection == WalkDirection.backward) {
				return SpeedType.walkBack;
			}
			else if (walkDirection == WalkDirection.right) {
				return SpeedType.strafeRight;
			}
			else if (walkDirection == WalkDirection.left) {
				return SpeedType.strafeLeft;
			}
			return SpeedType.run;
		}
	}
	
	private WalkDirection GetWalkDirection (Vector3 moveDirection) {
		// Dot of the flattened unit move direction with the facing vector: about 1 straight ahead,
		// 0 sideways and -1 straight back.
		float forwardDotDirection = Vector3.Dot(moveDirection, trans.forward);
		if (!allowStrafe) {
			if (!allowBackward) { 
				return WalkDirection.forward;
			}
			else {
				if (forwardDotDirection < 0) {
					return WalkDirection.backward;
				}
				else {
					return WalkDirection.forward;
				}
			}
		}
		else {
			// With strafeThreshold 0.7, a dot above 0.7 is forward. Between -0.7 and 0.7 the move
			// is sideways, and its dot with trans.right picks the side. The remaining range is
			// backward if allowed, otherwise forward.
			if (forwardDotDirection > strafeThreshold) {
				return WalkDirection.forward;
			}
			else if (forwardDotDirection < strafeThreshold && forwardDotDirection > -strafeThreshold) {
				float rightDotDirection = Vector3.Dot(trans.right, moveDirection);
				if (rightDotDirection > 0) {
					return WalkDirection.right;
				}
				else {
					return WalkDirection.left;
				}
			}
			else {
				if (allowBackward) {
					return WalkDirection.backward;
				}
				else {
					return WalkDirection.forward;
				}
			}
		}
	}
	
	protected void SwitchTo (SpeedType t) {
		// Returning early keeps the 0.3 second cross-fade from restarting every frame while the
		// class stays the same.
		if (t == runningAnimation) return;
		switch (t) {
			case SpeedType.walk:
			animator.CrossFade(walkAnimation, 0.3f);
			break;
			
			case SpeedType.run:
			animator.CrossFade(runAnimation, 0.3f);
			break;
			
			case SpeedType.walkBack:
			animator.CrossFade(walkBackAnimation, 0.3f);
			break;
			
			case SpeedType.strafeLeft:
			animator.CrossFade(strafeLeftAnimation, 0.3f);
			break;
			
			case SpeedType.strafeRight:
			animator.CrossFade(strafeRightAnimation, 0.3f);
			break;
			
			case SpeedType.idle:
			animator.CrossFade(idleAnimation, 0.3f);
			break;
			
			case SpeedType.rotateIdle:
			animator.CrossFade(rotateIdle, 0.3f);
			break;
		}
		runningAnimation = t;
	}
	
	Vector3 prevForward;
	
	IEnumerator CheckState () {
		while (true) {
			
			// While the component is disabled the coroutine keeps looping, but it only resets
			// runningAnimation, so the clip is picked again once the component is re-enabled.
			if (enabled) {
				velocity = velocityTracker.velocity;
				if (forget == 0) {
					SpeedType speed = FindSpeed(velocity);
					SwitchTo(speed);
					current = speed;
				}
				if (forget > 0) forget--;
			}
			else {
				runningAnimation = SpeedType.none;
			}
			
			// Recorded every frame, enabled or not, so the turn rate in FindSpeed always compares
			// against the frame before.
			prevForward = trans.forward;
			yield return null;
		}
	}
	
	/// <summary>
	/// Suspends animation switching. For example, Forget(3) skips classification on the next three
	/// enabled frames, and the fourth frame classifies again.
	/// </summary>
	public void Forget (int frames) {
		forget = frames;
	}
}
