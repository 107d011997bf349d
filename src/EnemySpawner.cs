/*
 * Spawns copies of enemyPrefab at random points within spawnradius of this object, moved onto the
 * navmesh where one is found nearby. Start builds one waypoint list, spawns numberOfEnemies, and,
 * if respawn is set, checks the enemy count every 60 seconds. Enemies that need navigation all get
 * the same waypoint list. The tag field links spawnOne and checkEnemyCount: spawnOne sets it and
 * tags each enemy with it, and the count check finds enemies by that tag.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class EnemySpawner : MonoBehaviour {
 
    public GameObject enemyPrefab;
	public GameObject wayPointGenerator;
 
    private NavigationScript navigationScript;
 
	public string name;
 
    string tag;
 
    public int spawnradius = 10;
    public int numberOfEnemies = 1;
    public int numberOfWayPoints = 10;
 
	List<Vector3> waypoints = new List<Vector3>();
 
	public bool requiresNavigation = true;
 
    public float newDestinationFrequency = 15f;
 
    public bool respawn = true;
 
	// Use this for initialization
	void Start () {
		
		// The loop uses <=, so it builds numberOfWayPoints + 1 points, e.g. 11 for the default of
		// 10.
		for (var i = 0; i <= numberOfWayPoints; ++i) {
			var randAdd = UnityEngine.Random.insideUnitCircle*spawnradius;
			var tempVector = new Vector3(transform.position.x + randAdd.x, transform.position.y, transform.position.z + randAdd.y);
 
			NavMeshHit hit;
			// If no navmesh point lies within 100 units, the raw random point is kept.
			if (NavMesh.SamplePosition(tempVector, out hit, 100, 1)) {
				tempVector = hit.position;	
			} 
			waypoints.Add(tempVector);
		}
 
		for (var i = 1; i <= numberOfEnemies;++i){
			spawnOne();
		}
 
		if (respawn) {
			//Check every minute if current enemies < allowed enemies. If yes, spawn one
			InvokeRepeating("checkEnemyCount",60,60);
		}
        
    }
 
	void spawnOne() {
		var randAdd = UnityEngine.Random.insideUnitCircle*spawnradius;
		var tempVector = new Vector3(transform.position.x + randAdd.x, transform.position.y, transform.position.z + randAdd.y);
 
		NavMeshHit hit;
		if (NavMesh.SamplePosition(tempVector, out hit, 100, 1)) {
			tempVector = hit.position;	
		} 
 
		GameObject enemy = (GameObject)Instantiate(enemyPrefab, tempVector, Quaternion.identity);
		if (requiresNavigation) {
			tag = name + "Enemy";
			NavigationScript ns = enemy.GetComponent<NavigationScript>();
			ns.newDestinationFrequency = newDestinationFrequency;
			// The list is handed over as a reference, so every navigating enemy from this spawner
			// picks from the same waypoints.
			ns.SetNavPoints(waypoints);
		}
		else {
			tag = name;
			enemy.isStatic = true;
		}
		
		// An empty name leaves the prefab's own tag in place, and checkEnemyCount then never
		// respawns.
		if (name != string.Empty) {
			enemy.tag = tag;
		}
    
    }
	
	void checkEnemyCount()
	{
		if (name == string.Empty || !respawn) {
			return;	
		}
 
		// Only objects carrying this spawner's tag are counted, and at most one enemy is added per
		// check.
		if (numberOfEnemies > GameObject.FindGameObjectsWithTag(tag).Length) {
			spawnOne();	
		}
	}
 
	
	void OnDrawGizmosSelected () {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, spawnradius);
	}
 
}
