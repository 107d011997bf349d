/*
 * Builds numberOfWayPoints + 1 random points within spawnradius on the horizontal plane around
 * this object, moving each onto the navmesh when a point lies within 100 units. The points are
 * appended to the public waypoints list. When selected, a green gizmo shows the radius.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class WayPointGenerator : MonoBehaviour {
	public List<Vector3> waypoints;
	
    public int spawnradius = 10;
    public int numberOfWayPoints = 10;
    
	// Use this for initialization
	void Start () {
		// With <=, the default of 10 produces 11 points, the same as EnemySpawner.
		for (var i = 0; i <= numberOfWayPoints; ++i) {
			var randAdd = UnityEngine.Random.insideUnitCircle*spawnradius;
			var tempVector = new Vector3(transform.position.x + randAdd.x, transform.position.y, transform.position.z + randAdd.y);
			NavMeshHit hit;
			if (NavMesh.SamplePosition(tempVector, out hit, 100, 1)) {
				tempVector = hit.position;	
			} 
			// Points are appended, so anything already in the list is kept.
			waypoints.Add(tempVector);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnDrawGizmosSelected () {
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(transform.position, spawnradius);
	}
}
