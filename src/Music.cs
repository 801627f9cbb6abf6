/*
 * Starts the intro track when the scene starts and schedules the loop track to begin 13.193
 * seconds later.
 */
using UnityEngine;

public class Music : MonoBehaviour {

	private AudioSource m_intro;
	private AudioSource m_loop;
	
	void Awake() {
		
		m_intro = GameObject.Find("music_intro").GetComponent<AudioSource>();
		m_loop = GameObject.Find("music_loop").GetComponent<AudioSource>();
	
	}
	
	void Start () {
		
		m_intro.Play();
		m_loop.PlayDelayed(13.193f); // Delay in secs before loop starts
	}
}
