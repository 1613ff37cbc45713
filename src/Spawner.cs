/*
 * Scatters the level's pickups and traps over distinct spawn points. It places maxItems pickups at
 * random, then fills every remaining point with a trap.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {

	public List<Transform> spawnPoints;
	public GameObject itemPrefab;
	public GameObject mouseTrapsPrefab;
	public int spawnCount;

	// Use this for initialization
	void Start () {
		spawnCount = BroGame.Instance.maxItems;

		// Each spawn removes its point, so spawnPoints must hold at least maxItems entries.
		for(int i = spawnCount; i > 0; i--){
			SpawnItem();
		}

		// The count is captured once: with 10 points and 4 items, the remaining 6 all get traps.
		for(int i = spawnPoints.Count; i > 0; i--){
			SpawnTraps();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void SpawnItem(){
		int r = Random.Range(0, spawnPoints.Count);
		Instantiate(itemPrefab, spawnPoints[r].position, Quaternion.identity);
		spawnPoints.RemoveAt(r);
	}

	void SpawnTraps(){
		int r = Random.Range(0, spawnPoints.Count);
		Instantiate(mouseTrapsPrefab, spawnPoints[r].position, Quaternion.identity);
		spawnPoints.RemoveAt(r);
	}
}
