/*
 * Drives a legacy Animation component from the character's measured velocity. A coroutine started
 * in Start reads a VelocityTracker every frame, classifies the speed with FindSpeed and, while the
 * GroundedChecker reports grounded, cross-fades the idle, walk or run clip through SwitchTo. When
 * airborne and both jump clip names are set, SetJumpDir plays the rising or falling clip instead.
 * runningAnimation records which locomotion clip is playing so each clip is cross-faded only on a
 * change, and Forget suspends the state update for a number of frames.
 */
using System.Collections;
using UnityEngine;

public class CharacterMovementAnimation : MonoBehaviour
{
    public enum HorizontalDirection
    {
        none,
        forward,
        backward,
        right,
        left
    }

    protected enum JumpDirection
    {
        none,
        up,
        down,
    }

    public enum SpeedType
    {
        none,
        idle,
        walk,
        run,
    }

    public SpeedType currentAnimation
    {
        get { return current; }
    }

    public string walkAnimation;
    public string runAnimation;
    public string idleAnimation;
    public string jumpUp;
    public string fallDown;

    private SpeedType current = SpeedType.idle;
    private Animation animations;
    private GroundedChecker groundedChecker;
    private Transform trans;
    private JumpDirection jumpDir = JumpDirection.none;
    private VelocityTracker velocityTracker;
    /// <summary>
    /// Locomotion clip currently cross-faded in; unlike current, which holds last frame's measured
    /// speed, it is reset to none whenever a jump clip or a disabled frame interrupts it.
    /// </summary>
    private SpeedType runningAnimation = SpeedType.none;
    private bool hasJump;
    /// <summary>
    /// Frames left during which CheckState skips the speed and jump update.
    /// </summary>
    private int forget = 0;

    public float idleThreshold = 0.1f;
    public float walkThreshold = 2.0f;
    public bool allowStrafe;
    public float strafeThreshold = 0.7f;

    private void Start()
    {
        animations = GetComponentInChildren<Animation>();
        groundedChecker = GetComponentInChildren<GroundedChecker>();
        trans = transform;
        velocityTracker = new VelocityTracker( trans, true );
        animations.CrossFade( idleAnimation );
        StartCoroutine( "CheckState" );
        // Both clip names are required; without them, airborne frames leave the locomotion clip as
        // it is.
        hasJump = !string.IsNullOrEmpty( jumpUp ) && !string.IsNullOrEmpty( fallDown );
    }

    /// <summary>
    /// Compares squared values to avoid a square root: with the defaults 0.1 and 2.0, a speed of
    /// 1.5 gives 2.25, which is not under 0.01 but is under 4, so the result is walk.
    /// </summary>
    protected SpeedType FindSpeed( Vector3 velocity )
    {
        float sqrMag = velocity.sqrMagnitude;
        if( sqrMag < idleThreshold * idleThreshold )
        {
            return SpeedType.idle;
        }

        if( sqrMag < walkThreshold * walkThreshold )
        {
            return SpeedType.walk;
        }

        return SpeedType.run;
    }

    /// <summary>
    /// Ignores vertical motion, and the 0.0001 squared-length guard returns none before a near-zero
    /// vector would be normalized.
    /// </summary>
    private HorizontalDirection FindDirectionHorizontal( Vector3 velocityVector )
    {
        if( Math.FlattenY( velocityVector ).sqrMagnitude < 0.0001f )
        {
            return HorizontalDirection.none;
        }

        Vector3 dir = Math.FlattenY( velocityVector ).normalized;
        float dot = Vector3.Dot( trans.forward, dir );
        // Without strafing the threshold is -1, so any dot above -1 counts as forward, only a dot
        // of exactly -1 gives backward, and right or left are never reached; with 0.7, a dot of
        // 0.5 falls through to the right/left test.
        float threshold = allowStrafe ? strafeThreshold : -1f;

        if( dot > threshold )
        {
            return HorizontalDirection.forward;
        }

        if( dot < -threshold )
        {
            return HorizontalDirection.backward;
        }

        dot = Vector3.Dot( trans.right, dir );

        if( dot > 0 )
        {
            return HorizontalDirection.right;
        }

        return HorizontalDirection.left;
    }

    protected void SetJumpDir( JumpDirection dir )
    {
        // Acts only on a change, so calling it every frame with the same direction does not
        // restart a clip.
        if( dir != jumpDir )
        {
            // The jump cross-fades stop the locomotion clip, so runningAnimation is reset for landing to restart one.
            if( dir == JumpDirection.up )
            {
                animations.CrossFade( jumpUp );
                runningAnimation = SpeedType.none;
            }
            else if( dir == JumpDirection.down )
            {
                animations.CrossFade( fallDown );
                runningAnimation = SpeedType.none;
            }
            else
            {
                // jumpDir still holds the previous direction here, because it is updated only
                // after this branch; landing fades that clip's weight to 0.
                if( jumpDir == JumpDirection.up )
                {
                    animations.Blend( jumpUp, 0f );
                }
                else
                {
                    animations.Blend( fallDown, 0f );
                }
            }

            jumpDir = dir;
        }
    }

    /// <summary>
    /// Cross-fades only when the requested type differs from the one recorded as playing; none
    /// matches no case, so it only records the value.
    /// </summary>
    protected void SwitchTo( SpeedType t )
    {
        if( t != runningAnimation )
        {
            switch( t )
            {
                case SpeedType.walk:
                    animations.CrossFade( walkAnimation );
                    break;
                case SpeedType.run:
                    animations.CrossFade( runAnimation );
                    break;
                case SpeedType.idle:
                    animations.CrossFade( idleAnimation );
                    break;
            }

            runningAnimation = t;
        }
    }

    /// <summary>
    /// Runs once per frame for the component's lifetime, since Start launches it by name and the
    /// loop never exits.
    /// </summary>
    private IEnumerator CheckState()
    {
        while( true )
        {
            if( enabled == true )
            {
                Vector3 velocity = velocityTracker.velocity;

                // Allow for temporarily forgetting our state (when doing a jump)
                if( forget == 0 )
                {
                    SpeedType speed = FindSpeed( velocity );

                    if( groundedChecker.isGrounded )
                    {
                        if( speed == SpeedType.walk || speed == SpeedType.run )
                        {
                            SwitchTo( speed );
                        }
                        else if( current == SpeedType.idle )
                        {
                            SwitchTo( speed );
                        }

                        SetJumpDir( JumpDirection.none );
                    }
                    else if( hasJump )
                    {
                        // Positive vertical velocity counts as rising; zero or negative plays the
                        // fall clip.
                        if( velocity.y > 0 )
                        {
                            SetJumpDir( JumpDirection.up );
                        }
                        else
                        {
                            SetJumpDir( JumpDirection.down );
                        }
                    }

                    // Recorded even while airborne, so the idle check above compares against the
                    // last measured frame.
                    current = speed;
                }

                if( forget > 0 )
                {
                    // Counts down one frame per enabled frame: Forget(3) skips the update for
                    // three frames and the fourth runs normally.
                    --forget;
                }
            }
            else
            {
                // Clearing the record while disabled makes the first enabled frame cross-fade its
                // clip again even if it matches the one from before.
                runningAnimation = SpeedType.none;
            }
            yield return null;
        }
    }

    // Forget movement activity for a number of frames
    public void Forget( int frames )
    {
        // Replaces any remaining count rather than adding to it; 0 resumes checks on the next
        // frame.
        forget = frames;
    }
}
