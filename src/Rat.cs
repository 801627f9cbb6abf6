using UnityEngine;
using System.Collections;
using Pathfinding;

[RequireComponent(typeof(Seeker))]
[RequireComponent(typeof(Rigidbody2D))]

public class Rat : MonoBehaviour {

	//The point to move to
	public Transform target;

	//How many times each second we will update our path
	public float updateRate = 2f;
	Animator anim;
	private Rigidbody2D rb;
	private bool dying = false;
	
	//Movement speed of our AI
	public float speed = 300f;

	//Sounds
	public AudioClip soundHitPlayer;
	public AudioClip soundKilled;

	//The calculated path
	public Path path;
	
	public ForceMode2D forceMode;

	//The waypoint we are currently moving towards
	private int currentWaypoint = 0;

	//If you are close enough to the current waypoint, it will switch to the next one
	public float nextWaypointDistance = 3;

	private Seeker seeker;

	[HideInInspector]
	public bool pathIsEnded = false;

	public int hp = 1;

	void OnCollisionEnter2D(Collision2D col2d) {
		
		// A dying rat no longer sends the player back.
		if (col2d.gameObject.tag == "Player" && dying == false) {
			AudioSource audio = GameObject.Find("sfx").GetComponent<AudioSource>();
			audio.volume = 0.8f;
			audio.PlayOneShot(soundHitPlayer);
			GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("I'd better not let a rat touch me again or I'm surely done for.", 3.0f);
			// Contact teleports the player to basement_spawn.
			GameObject.FindGameObjectWithTag("Player").transform.position = GameObject.Find("basement_spawn").transform.position;
		}
	}
	void Start () {
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody2D>();
		seeker = GetComponent<Seeker>();
		target = GameObject.FindGameObjectWithTag("Player").transform;
		// The first path is requested at once, and UpdatePath keeps requesting new ones.
		seeker.StartPath (transform.position,target.position,OnPathComplete);
		StartCoroutine (UpdatePath ());
	}

	IEnumerator UpdatePath () {
		// die clears target, which ends this repath loop.
		if (target == null) {
			yield break;
		}
		seeker.StartPath (transform.position,target.position,OnPathComplete);
		// With updateRate 2 the path is recomputed every 0.5 seconds.
		yield return new WaitForSeconds (1.0f/updateRate);
		StartCoroutine (UpdatePath ());
	}

	private void OnPathComplete (Path p) {

		// A failed path is dropped and the previous one kept.
		if (!p.error) {
			path = p;
			// A new path restarts at its first waypoint.
			currentWaypoint = 0;
		}
	}
	
	public void die() {
		// With hp 1 a single fireball kills.
		hp = hp-1;
		if (hp <= 0 && dying == false) {
			dying = true;
			AudioSource audio = GameObject.Find("sfx").GetComponent<AudioSource>();
			audio.volume = 0.8f;
			audio.PlayOneShot(soundKilled);
			// A kinematic body is no longer moved by forces or collisions.
			rb.isKinematic = true;
			anim.SetTrigger ("die");
			// A null target halts both FixedUpdate and the repath loop.
			target = null;
		}
	}

	public void removeRat() {
		Destroy(this.gameObject);
	}
	
	void FixedUpdate () {
		if (target == null || path == null) {
			return;
		}

		float distance = Vector3.Distance (transform.position, target.position);
		
		// Rats only chase when within 2 units of their target.
		if (distance > 2.0f) {
			return;
		}

		//Check if we are close enough to the next waypoint
		//If we are, proceed to follow the next waypoint
		if (currentWaypoint >= path.vectorPath.Count) {
			
			if (pathIsEnded) {
				return;
			}
			
			pathIsEnded = true;
			return;
		}

		pathIsEnded = false;
	
		//Direction to the next waypoint
		Vector3 dir = (path.vectorPath[currentWaypoint]-transform.position).normalized;
		// Force scales with the fixed step: speed 300 at 0.02 seconds gives 6.
		dir *= speed * Time.fixedDeltaTime;
		rb.AddForce (dir, forceMode);
		float dist = Vector3.Distance (transform.position,path.vectorPath[currentWaypoint]);
		
		// A waypoint counts as reached within nextWaypointDistance.
		if (dist < nextWaypointDistance) {
			currentWaypoint++;
			return;
		}
	}
}
