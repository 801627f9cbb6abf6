using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform target;
	public Camera theCamera;
	public float speed;

	void Start()
	{
		theCamera = GetComponent<Camera> ();
	}

	void Update()
	{
		if (target) {
			// speed is the fraction of the remaining distance covered each frame; 0.1 closes 10%
			// of the gap per frame, and 1 snaps straight to its place 10 behind the target.
			transform.position = Vector3.Lerp (transform.position, target.position + new Vector3 (0f, 0f, -10f), speed);
		}
	}
}
