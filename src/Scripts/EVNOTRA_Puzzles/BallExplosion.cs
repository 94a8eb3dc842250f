/*
 * Plays this ball's particles and hides its mesh whenever anything enters its trigger, and tells
 * the parent puzzle about the hit.
 */
using UnityEngine;

public class BallExplosion : MonoBehaviour {
    
    private ParticleSystem particle;
    private MeshRenderer mesh;
	// Use this for initialization
	void Start () {
        particle = GetComponent<ParticleSystem>();
        mesh = GetComponent<MeshRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        // The mesh is still visible only before the first hit, so later entries replay the
        // particles without counting down the puzzle again.
        if (mesh.enabled)
        {
            GetComponentInParent<BallExplosionPuzzle>().Decrement();
        }
        particle.Play();
        mesh.enabled = false;
    }
}
