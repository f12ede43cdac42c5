/*
 * Reads player input once per frame and sends it to the player's controls. The movement axes are
 * turned into a direction in the world, taken relative to the camera. That direction is passed
 * both to travel and, normalized, to facing. Button presses become attack or defence inputs. The
 * components are found lazily, under the player or by tag, and cached, except for defence control.
 */
using UnityEngine;

/// <summary>
/// This class is the data provider for player input.
/// </summary>
public class PlayerInputController : MonoBehaviour
{
    [SerializeField] private GameObject player;

    private TravelControl _travelControl;
    private FacingControl _rotationControl;
    private AttackControl _attackControl;
    private InputManager _inputManager;
    private ActionAxis _actionAxis;

    private TravelControl travelControl
    {
        // Looks up the component on first use and keeps it, so later frames skip the search.
        get { return _travelControl = _travelControl ?? player.GetComponentInChildren<TravelControl>(); }
    }

    private FacingControl rotationControl
    {
        get { return _rotationControl = _rotationControl ?? player.GetComponentInChildren<FacingControl>(); }
    }

    private AttackControl attackControl
    {
        get { return _attackControl = _attackControl ?? player.GetComponentInChildren<AttackControl>(); }
    }

    private DefenceControl defenceControl
    {
        // Not cached, so every access searches the player's children again.
        get { return player.GetComponentInChildren<DefenceControl>(); }
    }

    private InputManager inputManager
    {
        get { return _inputManager = _inputManager ?? Hierarchy.GetComponentWithTag<InputManager>("InputManager"); }
    }

    private ActionAxis actionAxis
    {
        get { return _actionAxis = _actionAxis ?? Hierarchy.GetComponentWithTag<ActionAxis>("ActionAxis"); }
    }

    private Vector3 rawInput = Vector3.zero;
    private Transform referenceVector;

    void LateUpdate()
    {
        var vertical = inputManager.GetAxis("Vertical"); // Returns this frames input between base values of -1 and 1.
        var horizontal = inputManager.GetAxis("Horizontal");

        rawInput = new Vector3(horizontal, 0.0f, vertical);

        // Turns stick axes into a direction in the world, so pushing up moves the player away from
        // the camera.
        Vector3 worldInput = GetWorldInputVector(rawInput);

        travelControl.SetTravelDirection(worldInput);
        // Facing gets the direction at unit length; when there is no input the normalized zero
        // vector stays zero.
        rotationControl.SetFacing(worldInput.normalized);

        GetAttackInput();
    }

    /// <summary>
    /// Returns the input unchanged when there is no main camera. For a camera looking along +Z,
    /// input (1,0,1) becomes (1,0,1); the result is not renormalized, so diagonals are longer than
    /// one.
    /// </summary>
    Vector3 GetWorldInputVector(Vector3 input)
    {
        if (Camera.main == null)
        {
            return input;
        }

        referenceVector = Camera.main.transform;

        // Planaraize the camera vectors by projecting vectors onto the XZ plane.
        var forward = referenceVector.forward.FlattenY().normalized;
        var right = referenceVector.right.FlattenY().normalized;

        var worldvertical = input.z * forward;
        var worldhorizontal = input.x * right;

        return worldvertical + worldhorizontal;
    }

    /// <summary>
    /// Checks each button on its own, so several inputs can be sent in the same frame, in this
    /// order: Attack1, Attack3, Block, Attack2.
    /// </summary>
    void GetAttackInput()
    {
        if (inputManager.AttackDown)
        {
            attackControl.SetInput(AttackInput.Attack1);
        }

        if (inputManager.RageDown)
        {
            attackControl.SetInput(AttackInput.Attack3);
        }

        if (inputManager.BlockDown)
        {
            defenceControl.SetInput(DefenceInput.Block);
        }

        if (inputManager.ShieldBashDown)
        {
            attackControl.SetInput(AttackInput.Attack2);
        }
    }
}
