/*
 * Removes a character after its death event. Without a ragdoll prefab, it waits, fades all child
 * renderers and destroys the object. With a prefab, it swaps in an aligned ragdoll, pushes it
 * along the hit and destroys the original. CleanUp destroys the object at once.
 */
using UnityEngine;
using System.Collections;

public class CleanUpAfterDeath : MonoBehaviour
{
	public CharacterEvents characterEvents;
	public GameObject ragdoll;
	public new Renderer renderer;
	public float cleanupTime = 5.0f;
	public float fadeTime = 3.0f;

	void Start()
	{
		characterEvents.deathEvent += Die;
	}

	public void Die(DamageInfo damageInfo)
	{
	    Debug.Log("Hoeba");
        if (ragdoll == null)
		{
			StartCoroutine("WaitAndFadeOut");
		}
		else
		{
			StartCoroutine(DoRagDoll(damageInfo));
		}
	}

	IEnumerator WaitAndFadeOut()
	{
        
		// With the defaults, the object stays for 5 s, then fades for 3 s, and is destroyed about
		// 8.05 s after death.
		yield return new WaitForSeconds(cleanupTime);

        PlaneShadowProjector psp = GetComponentInChildren<PlaneShadowProjector>();
        if ( psp != null)
        {
            Hierarchy.SafeDestroy( psp.gameObject );
        }
                  

		

		Renderer[] rennies = gameObject.GetComponentsInChildren<Renderer>();
        
		foreach(Renderer ren in rennies)
		{
			FadeOutObject.DoFade(ren, fadeTime);
		}


        Timer timer = new Timer(fadeTime + 0.05f);  
        while (timer)
        {
            yield return null;
        }
        

		Hierarchy.SafeDestroy(gameObject);
		
	}
    
    
	
	IEnumerator DoRagDoll(DamageInfo damageInfo)
	{
		// Spawn ragdoll

		RagdollReturner ragret = new RagdollReturner();
		// Waits for the ragdoll creation coroutine to finish; its result comes back through
		// ragret.
		yield return Ragdoll.CreateAlignedRagdoll(gameObject, ragdoll, ragret);
		GameObject ragpop = ragret.ragdoll;


		Rigidbody baseBody = ragpop.GetComponentInChildren<InertRagdoll>().baseBody;

		// Force is the horizontal impact direction scaled by damage times 50, so a 20-damage hit
		// pushes with magnitude 1000 at the impact point.
		Vector3 forceVec = Math.FlattenY(damageInfo.impactInfo.impactVector).normalized * damageInfo.damage * 50;
		baseBody.AddForceAtPosition(forceVec, damageInfo.impactInfo.impactPoint);


		if (damageInfo.damager != null && damageInfo.damager.entity.type == Entity.Type.FRIENDLY)
		{
			BasicHitFlash flash = ragpop.GetComponentInChildren<BasicHitFlash>();
			if (flash != null)
			{
				flash.Glow();
			}
		}
		

		Hierarchy.SafeDestroy(gameObject);


	}

	public void CleanUp()
	{
		Hierarchy.SafeDestroy(gameObject);
	}
}
