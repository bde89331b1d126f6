/*
 * Spawns pooled enemies at five fixed points while a round runs. Awake registers the spawner with
 * the GameManager found by tag, and Spawnings builds the points and the pool after a delay. Once
 * the pool is ready and gameStart is set, Update calls Spawning each frame. Each point that spawns
 * is closed, then reopened by its own coroutine after spawnRate seconds.
 */
using UnityEngine;
using System.Collections;
using System;

public class Spawner : MonoBehaviour {
	
	public GameObject Enemy;
	[NonSerialized]
	public BreedPool enemyPool;
	[NonSerialized]
	private float nextSpawn;
	[NonSerialized]
	private GameObject gameManager;
	[NonSerialized]
	private GameManager gManager;
	
	
	[NonSerialized]
	public SpawnPoints [] spawn = new SpawnPoints[5];
	
	public Transform [] SpawnPoint= new Transform[5];
	[NonSerialized]
	public bool [] isEnabled= new bool[5];

	private bool spawnReady;
	
	public bool gameStart;
	
	private float timer;
	
 	
	
	
	private void Awake () 
	{
		
		gameManager = GameObject.FindWithTag("GameManager");
	    gManager = gameManager.GetComponent<GameManager>();	
		gManager.spawnerScr= GetComponent<Spawner>(); 
	}
	
	
	void Start () 
	{ 
		
	StartCoroutine (Spawnings());
		
	}
	
	
	public IEnumerator Spawnings() 
	{
		// For the first 10 seconds there are no points and no pool. Update skips Spawning until
		// spawnReady is set.
		yield return new WaitForSeconds (10);
		
		for (int i = 0; i < SpawnPoint.Length ; i++) {
			isEnabled[i] = true;
		  	spawn[i] = new SpawnPoints (SpawnPoint[i], isEnabled[i]);
		
		}
		enemyPool = Breed.Instance().Create("EnemiesPool", Enemy);
        enemyPool.Preload(15);
		 
		spawnReady =true;
	
		
	}
	
	

	
	
	void  Spawning() 
	{
		
		timer += Time.deltaTime;
		// A wave fires once more than spawnRate seconds have gathered and fewer than 40 pooled
		// enemies are active.
		if (timer > gManager.spawnRate && enemyPool.GetActiveCount() < 40) 
		{
		 	timer = 0;
			
			for (int i = 0; i < gManager.maxEnemiesInLine; i++) 
			{
				// Random.Range with ints excludes 5, giving 0 to 4, and a pick that lands on a
				// closed point is skipped, so with maxEnemiesInLine 3 and picks 2, 2, 4 only two
				// enemies spawn.
				Int32 enemySpawnPosition = UnityEngine.Random.Range(0,5);
				if (spawn[enemySpawnPosition].isEnabled) 
				{
					enemyPool.Spawn(spawn[enemySpawnPosition].SpawnPoint.position, spawn[enemySpawnPosition].SpawnPoint.rotation);
					spawn[enemySpawnPosition].isEnabled = false;
					gManager.levelActualization();
					StartCoroutine(waitForEnabled(enemySpawnPosition));
					
				}
					
				   
			  
			}
		
		
		}
		
		
	}
	
	
	
	
	IEnumerator waitForEnabled (int index) {
		
		float timer = 0;
		
		while (timer < gManager.spawnRate)
         {
            timer += Time.deltaTime;
         	yield return null;
         }
		
		spawn[index].isEnabled = true;
		
		
	}
	
	
	
	
	void Update () 
	{
		if (spawnReady && gameStart) {
		   Spawning();
			}
	
		
	}
   
}
