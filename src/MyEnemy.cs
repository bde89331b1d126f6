using UnityEngine;
using System.Collections;

/// <summary>
/// The pooled object the Spawner sends at the player. Each spawn it becomes a power-up, a life
/// power-up or an enemy (by its tag, which MyPlayer reads), moves along its forward at the game's
/// speed and goes back to the pool once past the player.
/// </summary>
public class MyEnemy : MonoBehaviour {

	private GameManager gManager;

	/// <summary>
	/// How far past the player it goes before it returns to the pool.
	/// </summary>
	public float passDistance = 2f;

	void Awake () {
		gManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}

	void OnEnable () {
		if (Random.value < gManager.powers) {
			gameObject.tag = "PowerUp";
		} else if (gManager.spawnLife && Random.value < gManager.addLives && gManager.lives < gManager.maxNewLifes) {
			gameObject.tag = "LifePowerUp";
		} else {
			gameObject.tag = "Enemy";
		}
	}

	void Update () {
		transform.position = transform.position + transform.forward * (gManager.Speed * gManager.pitch * Time.deltaTime);
		Vector3 toPlayer = gManager.playerScr.transform.position - transform.position;
		if (Vector3.Dot(toPlayer, transform.forward) < -passDistance) {
			gManager.spawnerScr.enemyPool.Unspawn(gameObject);
		}
	}
}
