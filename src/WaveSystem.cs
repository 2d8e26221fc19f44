/*
 * Spawns copies of a zombie prefab one at a time, waiting spawnDelay seconds before each, from
 * Start on. currentWaveZombiesSpawned advances the wave, resets the spawned count and runs the
 * same loop again, so every wave spawns num_zombies_first_wave zombies.
 */
using System.Collections;
using UnityEngine;

public class WaveSystem : MonoBehaviour {

	public static WaveSystem instance;
	public int num_Waves = 2;
	// The wave under way, from 1.
	public int curr_wave = 1;
	public int num_zombies_first_wave = 2;
	public int zombies_spawned;
	public int zombies_in_scene;
	public bool all_spawned;
	public GameObject zombie;
	public Transform[] spawnPoints;
	public float spawnDelay = 2;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		StartCoroutine(SpawnWave());
	}

	public void currentWaveZombiesSpawned()
	{
		curr_wave += 1;
		zombies_spawned = 0;
		StartCoroutine(SpawnWave());
	}

	// The wave's zombies come one by one, a few seconds apart.
	IEnumerator SpawnWave()
	{
		while(zombies_spawned < num_zombies_first_wave)
		{
			yield return new WaitForSeconds(spawnDelay);
			GameObject newZombie = Instantiate(zombie);
			// The spawn points are taken in turn: with two points, zombies 0 and 2 use the first
			// and zombie 1 the second.
			newZombie.transform.position = spawnPoints[zombies_spawned % spawnPoints.Length].position;
			zombies_spawned += 1;
			zombies_in_scene += 1;
		}
	}
}
