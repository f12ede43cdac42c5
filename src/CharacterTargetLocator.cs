using UnityEngine;

public class CharacterTargetLocator : MonoBehaviour
{
    public string rangedTargetLocation; // Which bone should we aim for?
    private Transform _targetTransform; // Cache;
    public LimbLookup limbLookUp; // Used to get bone
    
    // PROPERTIES
    
    #region Useful Properties
    
    public Transform targetTransform
    {
        get
        {
            // The lookup is done lazily. If the limb is not found the cache stays null and the
            // lookup runs again on every access.
            if (_targetTransform == null)
            {
                _targetTransform = limbLookUp.GetLimb(rangedTargetLocation);
            }

            return _targetTransform;
        }
    }
    
    #endregion
    
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.magenta;            
        // This also runs in the editor, so limbLookUp must be assigned for the gizmo to draw; a limb not found draws nothing.
        if (targetTransform != null)
        {
            Gizmos.DrawWireSphere(targetTransform.position, 0.1f);
        }
    }
}
