/*
 * Publishes the race setup to Globals on Awake. Each frame it then ranks players by lap, with ties
 * going to the earlier array index, and, while the race is on and unfinished, adds frame time to
 * every player's race and lap clocks. A rise in lap count closes a lap and keeps the fastest as
 * the best lap, and time trials count down. The race ends when players[0] passes the lap count or
 * the trial clock reaches zero.
 */
using UnityEngine;

public class RaceData : MonoBehaviour
{
	public enum RaceType
	{
		Race,
		TimeTrial
	}

	public RaceType raceType = RaceType.Race;
	public MCar[] players;
	public int numberOfLaps = 3;
	public float raceTime = 60;
	public int[] positions;
	private int[] lastLap;

	void Awake()
	{
		positions = new int[players.Length];
		lastLap = new int[players.Length];
		for (int i = 0; i < players.Length; i++)
			lastLap[i] = players[i].pData.lap;
		Globals.numberOfPlayers = players.Length;
		Globals.numberOfLaps = numberOfLaps;
		Globals.raceInfo = "Level " + Globals.level + ": " + (raceType == RaceType.TimeTrial ? "Time trial" : numberOfLaps + " laps");
		Globals.raceIsOn = false;
		Globals.playerFinished = false;
		Globals.introCameraView = true;
	}

	void Update()
	{
		if (Globals.introCameraView)
			Globals._inGameGui.startCountDown();

		for (int i = 0; i < players.Length; i++)
		{
			positions[i] = 1;
			for (int j = 0; j < players.Length; j++)
				if (players[j].pData.lap > players[i].pData.lap || (players[j].pData.lap == players[i].pData.lap && j < i))
					positions[i]++;
		}

		if (!Globals.raceIsOn || Globals.playerFinished)
			return;

		for (int i = 0; i < players.Length; i++)
		{
			PlayerData p = players[i].pData;
			p.raceTime += Time.deltaTime;
			p.lapTime += Time.deltaTime;
			if (p.lap > lastLap[i])
			{
				// A best lap of 0 means no lap has been recorded yet.
				if (p.bestLap == 0 || p.bestLap > p.lapTime)
					p.bestLap = p.lapTime;
				p.lapTime = 0;
			}
			lastLap[i] = p.lap;
		}

		if (raceType == RaceType.TimeTrial)
			raceTime = Mathf.Clamp(raceTime - Time.deltaTime, 0, raceTime);

		if (players[0].pData.lap > numberOfLaps || (raceType == RaceType.TimeTrial && raceTime <= 0))
			Globals.playerFinished = true;
	}
}
