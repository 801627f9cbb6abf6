/*
 * Reads input each physics step to move the player's Rigidbody2D, set the four walking animation
 * flags and, once hasMagic is set, spawn Fireball projectiles at a limited rate. TextManager
 * clears canMove while text is shown, which halts all of this.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
	
	private Rigidbody2D body;
	private Animator anim;

	public float speed;
	public bool canMove = true;
	public float rof = 0.5f;
	private float m_lastShotTime;
	private Vector2 attackVector;
	private Player player;

	void Start () {
		
		body = GetComponent<Rigidbody2D>();
		anim = GetComponent<Animator>();
		player = GetComponent<Player>();

	}

	void FixedUpdate() {

		// While frozen, the player neither moves, animates nor fires.
		if (canMove == false) {
			return;
		}

		Vector2 movement = new Vector2(
			Input.GetAxisRaw("Horizontal"),
			Input.GetAxisRaw("Vertical")
		);

		// Player movement animations
		anim.SetBool("walking_up", Input.GetAxisRaw("Vertical") == 1);
		anim.SetBool("walking_down", Input.GetAxisRaw("Vertical") == -1);

		anim.SetBool("walking_right", false);
		anim.SetBool("walking_left", false);

		// Vertical input wins: horizontal flags are only set when there is no vertical input, so
		// diagonal movement animates as up or down.
		if (Input.GetAxisRaw("Vertical") == 0) {
			anim.SetBool("walking_right", Input.GetAxisRaw("Horizontal") == 1);
			anim.SetBool("walking_left", Input.GetAxisRaw("Horizontal") == -1);
		}

		if (anim.GetBool("walking_up") == true) {
			attackVector = new Vector2(0, 1);
		} else if (anim.GetBool("walking_down") == true){
			attackVector = new Vector2(0, -1);
		} else if (anim.GetBool("walking_right") == true){
			attackVector = new Vector2(1, 0);
		} else if (anim.GetBool("walking_left") == true){
			attackVector = new Vector2(-1, 0);
		} else {
			// With no walking flag set, fireballs go downward.
			attackVector = new Vector2(0, -1);
		}
		
		if (movement != Vector2.zero) {
			body.MovePosition(body.position + movement * Time.deltaTime * speed);
		}

		// Attacking
		if (player.hasMagic == true && Input.GetButton("Fire") && (Time.realtimeSinceStartup - rof) > m_lastShotTime) {

			m_lastShotTime = Time.realtimeSinceStartup;
	
			Vector2 point = transform.position + new Vector3(attackVector.x, attackVector.y, 0) * 0.2f;
			GameObject weapon = (GameObject) Instantiate(Resources.Load("Fireball"), point, transform.rotation);
			Projectile projectile = weapon.GetComponent<Projectile>();
			projectile.Fire(attackVector);

		}

	}


}
