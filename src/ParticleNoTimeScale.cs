/*
 * Keeps a particle system animating while the game is paused by simulating it with unscaled time.
 */
using UnityEngine;

public class ParticleNoTimeScale : MonoBehaviour {

	private ParticleSystem particle;
	private ParticleSystemRenderer psRenderer;

	void Awake(){
		particle = GetComponent<ParticleSystem>();
		psRenderer = GetComponent<ParticleSystemRenderer>();
		// A sorting order of 1 draws these particles above renderers left at order 0.
		psRenderer.sortingOrder = 1;
	}

	void Update () {
		// Only near-zero time scales, such as BroGame's pause, take this path; otherwise the
		// system updates normally.
		if(Time.timeScale < 0.01f){
			particle.Simulate(Time.unscaledDeltaTime,true,false);
		}
	}
}
