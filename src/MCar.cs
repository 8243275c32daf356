// Stand-in for the car controller, whose driving and AI are not in this code: the fields that the scripts read,
// which the start sets in the driving's place.
using UnityEngine;

public class MCar : MonoBehaviour
{
	public float highSpeed = 100;
	public float forwardSpeed;
	public bool is_player;
	public PlayerData pData = new PlayerData();
	public float nitro;
	public float damage;
}

public class PlayerData
{
	public float raceTime;
	public float lapTime;
	public float bestLap;
	/// <summary>
	/// Laps count from 1. RaceData finishes on lap &gt; numberOfLaps, e.g. lap 4 of 3.
	/// </summary>
	public int lap = 1;
}
