/*
 * Keeps a ragdoll inert until death. Start disables every listed collider and stops simulating
 * every listed rigidbody, and InitDeath turns them all back on and pushes each body. InitDeath
 * must come after Start, or Start would switch them off again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Rendering;
using UnityEngine.Localization;

public class RagdollController : MonoBehaviour
{
    public List<Collider2D> ALLColliders = new List<Collider2D>();
    public List<Rigidbody2D> ALLRigidBodies = new List<Rigidbody2D>();

    void Start()
    {
        foreach (Collider2D Col in ALLColliders)
        {
            Col.enabled = false;
        }

        foreach (Rigidbody2D RB in ALLRigidBodies)
        {
            RB.simulated = false;
        }
    }

    void Update()
    {
        
    }

    public void InitDeath()
    {
        foreach (Collider2D Col in ALLColliders)
        {
            Col.enabled = true;
        }

        foreach (Rigidbody2D RB in ALLRigidBodies)
        {
            RB.simulated = true;
            // The impulse has x in -2 to 2 and y in 0 to 2, so bodies scatter sideways and are
            // never pushed downward.
            RB.AddForce(new Vector2(Random.Range(-2f, 2f), Random.Range(0f, 2f)), ForceMode2D.Impulse);
        }
    }
}
