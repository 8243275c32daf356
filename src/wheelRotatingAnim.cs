using UnityEngine;

public class wheelRotatingAnim : MonoBehaviour {

	public float spd = 300;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Spins about local X at spd degrees per second of scaled time, so it stops while
		// timeScale is 0.
		transform.Rotate(Time.deltaTime*spd, 0, 0);
		
	}
}
