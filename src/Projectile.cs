/*
 * Launched by PlayerController through Fire, a fireball plays its sound, is pushed along the given
 * direction and expires after one second unless it hits something first.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {
	
	[SerializeField]
	private AudioClip sound;
	[SerializeField]
	private float speed = 5.0f;
	private float lifetime = 1.0f;
	
	//Projectile Launch
	public void Fire(Vector2 direction) {

		AudioSource audio = GameObject.Find("sfx").GetComponent<AudioSource>();
		audio.volume = 0.3f;
		audio.PlayOneShot(sound);

		Rigidbody2D rb = GetComponent<Rigidbody2D>();
		rb.AddRelativeForce(direction*speed);
		Destroy(gameObject,lifetime);

	}

	private void OnCollisionEnter2D(Collision2D col2d) {

		if (col2d.gameObject.tag == "Enemy") {
			Rat myRat = col2d.gameObject.GetComponent<Rat>();
			myRat.die ();
			Destroy(gameObject);
		} else if (col2d.gameObject.tag != "Fireball") {
			Destroy(gameObject);
		}
	}

}
