using UnityEngine;
using System.Collections;

/// <summary>
/// Scene particle effects on the GameManager object. While GUIs ramps the music pitch, the effects
/// play at the game's pitch, so they slow down and speed up with the pause.
/// </summary>
public class FXs : MonoBehaviour {

	[System.NonSerialized]
	public bool changeSpeed;
	public ParticleSystem[] effects;
	public ParticleSystem angelParticles;

	private GameManager gManager;

	void Start () {
		gManager = GetComponent<GameManager>();
	}

	/// <summary>
	/// Called every frame of a pitch ramp.
	/// </summary>
	public void runChangeSpeed () {
		if (!changeSpeed) {
			return;
		}
		for (int i = 0; i < effects.Length; i++) {
			effects[i].playbackSpeed = gManager.pitch;
		}
	}

	/// <summary>
	/// Called by GUIs.angelsShow on a power-up.
	/// </summary>
	public void angelParticleEffect () {
		angelParticles.gameObject.SetActive(true);
		angelParticles.Play();
	}
}
