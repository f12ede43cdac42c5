/*
 * Spawns a visual effect at the character for each damage event that is not Ignored. A blocked hit
 * gets a block effect at the impact point. Unblocked shield damage gets a shield-hit effect. Any
 * other hit gets a blood effect at impactTransform, rotated by the attack's hit direction. The
 * main camera transform is found by tag on first use and cached.
 */
using UnityEngine;

public class CharacterImpactEffects : MonoBehaviour
{
    public CharacterEvents characterEvents;
    public NavigationEntity navigationEntity;
    public GameObject bloodEffect;
    public GameObject blockEffect;
    public GameObject shieldHitEffect;
    [SerializeField] private Transform impactTransform;
    private Transform cam
    {
        get
        {
            if (_cam == null)
            {
                _cam = Hierarchy.GetComponentWithTag<Transform>("MainCamera");
            }
            return _cam;
        }
    }

    
    private Transform _cam;
    /// <summary>
    /// Holds the latest hit direction; it is read only inside SpawnGetHitEffect, right after being
    /// set.
    /// </summary>
    private HitDirection getHitDir;

    void Start()
    {
        characterEvents.damageEvent += OnDamage;
    }

    public void OnDamage(DamageInfo damageInfo)
    {
        if (damageInfo.damageResult == DamageResult.Ignored) { return; }
        
        // The blocked flag is checked first, so a blocked shield hit shows the block effect, not
        // the shield one.
        if (damageInfo.blocked == false)
        {
            if (damageInfo.damageType != DamageType.shield)
            {
                SpawnGetHitEffect(damageInfo);
            }
            else
            {
                SpawnShieldHitEffect(damageInfo);
            }
        }
        else
        {
            SpawnBlockEffect(damageInfo);
        }
    }

    void SpawnGetHitEffect(DamageInfo info)
    {
        getHitDir = info.hitDirection;
        Vector3 vector = Vector3.zero;
        Quaternion rotation = Quaternion.identity;
        // Each case turns the damager's axes into the direction the effect faces; a direction not
        // listed keeps the identity rotation.
        switch (getHitDir)
        {
            case HitDirection.none:
                // With no direction, the effect faces from the impact point toward the camera.
                rotation = Quaternion.LookRotation(cam.position - impactTransform.position, Vector3.up);
                break;
            case  HitDirection.right:
                vector = info.damager.cachedTransform.right;
                rotation = Quaternion.LookRotation(vector, Vector3.up);
                break;
            case HitDirection.left:
                vector = -info.damager.cachedTransform.right;
                rotation = Quaternion.LookRotation(vector, Vector3.up);
                break;
            case  HitDirection.up:
                vector = info.damager.cachedTransform.up;
                // The look vector here is the damager's up axis, so Vector3.right is the up hint;
                // this keeps LookRotation defined when that axis is vertical, where Vector3.up
                // would be parallel to it.
                rotation = Quaternion.LookRotation(vector, Vector3.right);
                break;
            case HitDirection.down:
                vector = -info.damager.cachedTransform.up;
                rotation = Quaternion.LookRotation(vector, Vector3.right);
                break;
            case HitDirection.upleft:
                // Diagonals weight the vertical part by half: with up (0,1,0) and right (1,0,0),
                // upleft is (-1,0.5,0), normalized to about (-0.89,0.45,0).
                vector = Vector3.Normalize(info.damager.cachedTransform.up/2 - info.damager.cachedTransform.right);
                rotation = Quaternion.LookRotation(vector, Vector3.up);
                break;
            case HitDirection.upright:
                vector = Vector3.Normalize(info.damager.cachedTransform.up / 2 + info.damager.cachedTransform.right);
                rotation = Quaternion.LookRotation(vector, Vector3.up);
                break;
            case HitDirection.downleft:
                vector = Vector3.Normalize(-info.damager.cachedTransform.up / 2 - info.damager.cachedTransform.right);
                rotation = Quaternion.LookRotation(vector, Vector3.up);
                break;
            case HitDirection.downright:
                vector = Vector3.Normalize(-info.damager.cachedTransform.up / 2 + info.damager.cachedTransform.right);
                rotation = Quaternion.LookRotation(vector, Vector3.up);
                break;
            case HitDirection.frontal:
                // Frontal hits face back along the damager's forward axis, tilted upward by half
                // its up axis.
                vector = Vector3.Normalize(info.damager.cachedTransform.up / 2 - info.damager.cachedTransform.forward);
                rotation = Quaternion.LookRotation(vector, Vector3.up);
                break;
        }

        Vector3 bloodPosition = impactTransform.position;

        Instantiate(bloodEffect, bloodPosition, rotation);
    }

    void SpawnBlockEffect(DamageInfo info)
    {
        // You hit a blocked part with a melee weapon. Deal reduced damage and play a blocked effect between the two players
        Instantiate(blockEffect, info.impactInfo.impactPoint, Quaternion.identity);
    }
    void SpawnShieldHitEffect(DamageInfo info)
    {
        // You've been hit by a shield
        Instantiate(shieldHitEffect, impactTransform.position, Quaternion.LookRotation(impactTransform.forward));
    }

}
