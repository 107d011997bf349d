/*
 * Moves a NavMeshAgent between random points from a list supplied through SetNavPoints. It picks a
 * new target on a repeating timer, either walking or, after run(), at triple speed. Update draws
 * the current path in a LineRenderer. On arrival it stops the agent, zeros the animation and sets
 * bSkip, so Update does nothing until SetNewDestination clears the flag. If the agent is disabled,
 * all repeating invokes are cancelled.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class NavigationScript : MonoBehaviour {
 
	List<Vector3> navigationPoints = new List<Vector3>();
 
    NavMeshAgent agent;
 
    Transform destination;
 
    Animator animator;
 
    int lastx;
 
    Rigidbody rigidBody;
 
    bool bSkip = false;
 
    float originalspeed;

    float originalacceleration;

    bool isRun=false;
 
    public float newDestinationFrequency = 0f;
 
    LineRenderer line;

    private Transform target;
    
	public void SetNavPoints(List<Vector3> points)
	{
		navigationPoints = points;
	}
 
    void Start () {
 
        rigidBody = GetComponent<Rigidbody>();

        agent = GetComponent<NavMeshAgent>();

        animator = GetComponent<Animator>();
 
        rigidBody.isKinematic = true;
 
        originalspeed = agent.speed;

        originalacceleration = agent.acceleration;

        // The interval is read once here, so newDestinationFrequency has to be set before Start
        // runs; EnemySpawner sets it right after Instantiate.
        InvokeRepeating("SetNewDestination", 2f, newDestinationFrequency);

        line = GetComponent<LineRenderer>();
    }
 
    void DrawPath(NavMeshPath path)
    {
        if (path.corners.Length < 2) {
            return;
        }
 
        // The vertex count equals the corner count. Vertex 0 is set in Update to this object's
        // position, so the loop fills vertices from 1.
        line.SetVertexCount(path.corners.Length);
 
        for (int i = 1; i < path.corners.Length; i++) {
            line.SetPosition(i, path.corners[i]);
        }
    }
 
    void getPath() {
       SetNewDestination() ;
     }
 
      void Stop() {
     }
 
    public void run() {
        isRun=true;
        SetNewDestination() ;
    }
 
    public void SetNewDestination() {
 
        if (isRun) {
            animator.SetFloat("Run", 1);
            animator.SetFloat("Walk", 1);
            // isRun stays true until arrival, so every destination picked before then is also run
            // at three times the speed.
            agent.speed = originalspeed * 3;
        } else {
            animator.SetFloat("Run", 0);
            animator.SetFloat("Walk", 1 );
            agent.speed = originalspeed;
        }
        
        if (navigationPoints.Count > 0) {
			// The integer Random.Range excludes its upper bound, so any index from 0 to Count - 1
			// can be chosen.
			int rIndex = UnityEngine.Random.Range(0, navigationPoints.Count);
            agent.SetDestination(navigationPoints[rIndex]);
            // Clearing bSkip lets Update resume drawing and steering after an arrival stop.
            bSkip = false;
 
            // The stop on arrival set the acceleration to its maximum.
            agent.acceleration = originalacceleration;
            agent.Resume();
        }
    }
 
    bool hasArrived() {
        // Arrival means the path is complete and less than 3 units remain.
        if (agent.pathStatus == NavMeshPathStatus.PathComplete && agent.remainingDistance < 3f) {
            return true;
        }
 
        return false;
    }
 
    void Update () {
 
        // After an arrival stop, this skips everything until the next SetNewDestination.
        if (bSkip) {
            return;
        }
 
        line.SetPosition(0, transform.position);
        DrawPath(agent.path);

		transform.LookAt(agent.nextPosition);
		
        if (agent.enabled) {
            if (this.hasArrived()) {
                // The stop runs only while a walk or run value is still set, and it zeros both
                // values, so it happens once per arrival.
                if (animator.GetFloat("Walk") > 0 || animator.GetFloat("Run") > 0) {
	                isRun = false;
                    animator.SetFloat("Walk", 0);
                    animator.SetFloat("Run", 0);

                    rigidBody.isKinematic = true;
                    bSkip = true;
                    agent.Stop();
                    // SetNewDestination resets the acceleration to its original value before
                    // resuming.
                    agent.acceleration = float.MaxValue;
                    return;
                }
            }
 
            if (animator.GetFloat("Run") > 0) {
                animator.SetFloat("Run", 1);
            } else {
                animator.SetFloat("Walk", 1);

            }
            rigidBody.isKinematic = false;

            agent.Resume();
        } else {
            // A disabled agent ends the repeating SetNewDestination calls for good.
            CancelInvoke();
        }
    }
}
