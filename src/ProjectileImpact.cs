/*
 * Handles what happens when a projectile hits something or lives too long. It listens to
 * ProjectileLineHitTest for hits and damages any CombatDamageCollider it meets. It plays a flesh
 * or wood sound, can stick to the collider, strips the movement components and fades out. If
 * nothing is hit within maximumLifeTime, AutoDestruct strips the movement and fades the same way.
 * FadeOut and DestroyProjectile can be reached from both paths, and they hold their own guards so
 * the work runs once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class ProjectileImpact : MonoBehaviour
{
    [SerializeField] private ProjectileLineHitTest lineHitTest;
    [SerializeField] private Weapon weapon;
    [SerializeField] private Renderer[] renderers;
    [SerializeField] private float cleanupTime = 4.0f;
    [SerializeField] private float maximumLifeTime = 10.0f;
    [SerializeField] private bool parentOnHit;
    [SerializeField] private LayerMask instantDestroyOnLayers;
    [SerializeField] private List<AudioAsset> fleshSounds = new List<AudioAsset>();
    [SerializeField] private List<AudioAsset> woodSounds = new List<AudioAsset>();
    /// <summary>
    /// Starts with an empty delegate so invoking it needs no null check.
    /// </summary>
    public Action OnImpact = delegate () { };
    private bool fadingOut = false;

    void Start()
    {
        lineHitTest.onHit += OnHit;
        // Started by name so Impact can stop it by name.
        StartCoroutine("AutoDestruct");
    }

    /// <summary>
    /// Destroys the whole object whenever this component is disabled.
    /// </summary>
    void OnDisable()
    {
        Destroy(gameObject);
    }

    IEnumerator AutoDestruct()
    {
        // The local Timer hides the cleanupTime field; this wait uses maximumLifeTime.
        Timer cleanupTime = new Timer(maximumLifeTime);
        while (cleanupTime)
        {
            yield return null;
        }

        DestroyProjectile();
        StartCoroutine("FadeOut");
    }

    /// <summary>
    /// A damage collider only counts as an impact when the damage succeeds; any other result leaves
    /// the projectile flying and still listening. A collider without that component always counts
    /// as an impact and plays a wood sound.
    /// </summary>
    void OnHit(RaycastHit hit)
    {

        CombatDamageCollider combatDamageCollider = hit.collider.gameObject.GetComponent<CombatDamageCollider>();
        if (combatDamageCollider != null)
        {
            DamageInfo info = combatDamageCollider.GetHit(weapon.damageInfo);
            info.hitDirection = HitDirection.none;
            if (info.damageResult == DamageResult.Success)
            {
                PlaySound(fleshSounds);

                Impact(hit);
            }
        }
        else
        {
            PlaySound(woodSounds);
            Impact(hit);
        }
    }

    private void PlaySound(List<AudioAsset> collection)
    {
        AudioPlayer.Blast(Collections.PickRandom(collection), transform.position);
    }

    private void Impact(RaycastHit hit)
    {
        // Moves to the contact point and parents there, so the projectile stays stuck to a moving
        // target.
        if (parentOnHit)
        {
            transform.position = hit.point;
            transform.parent = hit.collider.transform;
        }

        // Unsubscribes so later linecast hits are ignored once the projectile has landed.
        lineHitTest.onHit -= OnHit;
        StopCoroutine("AutoDestruct");
        StartCoroutine("FadeOut");

        DestroyProjectile();

        // Checks whether the collider's layer bit is set in the mask, e.g. layer 8 tests bit 256;
        // matching layers skip the fade and destroy at once.
        var colliderHasInstantDestroyOnLayer = (instantDestroyOnLayers.value & (1 << hit.collider.gameObject.layer)) != 0;
        if (colliderHasInstantDestroyOnLayer)
        {
            Destroy(gameObject);
        }
    }

    private void DestroyProjectile()
    {
        // Fires OnImpact and removes movement only when both movement components are present.
        Projectile proj = GetComponentInChildren<Projectile>();
        ProjectileVerticalMovement mov = GetComponentInChildren<ProjectileVerticalMovement>();
        if (proj == null) return;
        if (mov == null) return;

        OnImpact();
        Destroy(proj);
        Destroy(mov);
    }

    /// <summary>
    /// With defaults the fade takes about 6.5 seconds: wait cleanupTime (4 s), stop particle
    /// emission, wait 2 s, hide the trail and fade the renderers, wait 0.5 s, then destroy.
    /// </summary>
    IEnumerator FadeOut()
    {
        // A second start returns at once, since both AutoDestruct and Impact can start this
        // coroutine.
        if (fadingOut)
        {
            yield break;
        }
        fadingOut = true;

        Timer cleanupTime = new Timer(this.cleanupTime);
        while (cleanupTime)
        {
            yield return null;
        }

        ParticleEmitter[] pems = GetComponentsInChildren<ParticleEmitter>();
        foreach (ParticleEmitter pem in pems)
        {
            pem.emit = false;
        }

        cleanupTime = new Timer(2);
        while (cleanupTime)
        {
            yield return null;
        }

        TrailRenderer tr = GetComponentInChildren<TrailRenderer>();
        if (tr != null)
        {
            tr.enabled = false;
        }

        foreach (Renderer ren in renderers)
        {
            FadeOutObject.DoFadeAlpha(ren, 1);
        }


        cleanupTime = new Timer(0.5f);
        while (cleanupTime)
        {
            yield return null;
        }

        Destroy(gameObject);
    }
}
