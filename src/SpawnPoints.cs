using UnityEngine;

/// <summary>
/// One of the spawner's points and whether it is free to spawn at.
/// </summary>
public class SpawnPoints {

	public Transform SpawnPoint;
	public bool isEnabled;

	public SpawnPoints (Transform spawnPoint, bool isEnabled) {
		SpawnPoint = spawnPoint;
		this.isEnabled = isEnabled;
	}
}
