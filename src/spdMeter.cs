/*
 * Turns a speedometer needle with the target car's speed. It sits at 10° at rest and drops 200° at
 * 1.3 times the car's highSpeed, so at 0.65 × highSpeed it reaches -90°.
 */
using UnityEngine;

public class spdMeter : MonoBehaviour {
	
	public Transform target;
	private MCar targetCar;
	
	private float rot = 10;
	protected float hiSpeed;
	
	// Use this for initialization
	void Start () {
		
		if (!target)
			target = GameObject.Find("WaypointMaster").GetComponent<RaceData>().players[0].transform;
		
		if (target)
		{
			targetCar = target.GetComponent<MCar>();
			hiSpeed = targetCar.highSpeed * 1.3f;
		}
		
	}
	
	void Update () {
		if (targetCar)
			rot = 10 - 200f * (Mathf.Abs(targetCar.forwardSpeed) / hiSpeed);
		
		transform.localEulerAngles = new Vector3(0, 0, rot);
	}
}
