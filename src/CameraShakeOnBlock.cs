/*
 * Shakes the camera system's shaker when the character's damage event reports a Blocked result;
 * Ignored and every other result cause no shake.
 */
using UnityEngine;

public class CameraShakeOnBlock : MonoBehaviour 
{
    public CharacterEvents characterEvents;
    
    private CameraShaker shaker
    {
        get
        {
            // The shaker is found by tag on first use and cached, so it only has to exist by the
            // first block.
            if (_shaker == null)
            {
                _shaker = Hierarchy.GetComponentWithTag<CameraShaker>("CameraSystem");    
            }

            return _shaker;
        }
    }
    private CameraShaker _shaker;

    public float shakePower = 0.3f;
    public int shakes = 4;
    public float shakeDuration = 0.2f;

    void Start()
    {
        characterEvents.damageEvent += OnDamage;
    }

    void OnDamage(DamageInfo damageInfo)
    {
        if (damageInfo.damageResult == DamageResult.Ignored) { return; }
        
        if (damageInfo.damageResult == DamageResult.Blocked)
        {
            DoEffect();
        }
    }

    public void DoEffect()
    {
        shaker.Shake(shakePower, shakes, shakeDuration);
    }
    
}
