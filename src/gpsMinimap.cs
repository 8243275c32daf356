/*
 * Drives a rotating minimap. Start takes the track texture from Globals and gets one marker child,
 * named ai1, ai2 and so on, for each player after players[0] in RaceData. Unless a target is
 * assigned, players[0] is tracked. Each frame the map texture scrolls with the target's world
 * position, the map spins against its heading, and AI markers appear only within radar range.
 */
using UnityEngine;

public class gpsMinimap : MonoBehaviour {
	public Transform target;
	private Transform circ;
	
	protected float maprotlast = 0;
	
	private float mapscl = 2000;
	public float mapzoom = 0.25f;
	
	private int aiPlayers;
	private Transform[] aiPoint;
	private Transform[] aiTarget;
	
	private float radarScl = 0.053f;
	
	// Use this for initialization
	void Start () {
		circ = transform.FindChild("circle");
		
		RaceData raceData = GameObject.Find("WaypointMaster").GetComponent<RaceData>();
		// players[0] is left out, so a race with 4 players needs children ai1 to ai3.
		aiPlayers = raceData.players.Length - 1;
		
		aiPoint = new Transform[aiPlayers];
		aiTarget = new Transform[aiPlayers];
		
		for (int i = 0; i < aiPlayers; i++)
		{
			aiPoint[i] = transform.FindChild("ai"+(i+1));
			aiPoint[i].renderer.enabled = true;
			
			aiTarget[i] = raceData.players[i+1].transform;
		}
		
		if (!target)
			target = GameObject.Find("WaypointMaster").GetComponent<RaceData>().players[0].transform;
		
		circ.renderer.material.mainTexture = Globals.getRacePathTex();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (target != null)
		{
			// World x drives the texture's u offset and world z drives v, so with mapscl 2000 a
			// 200-unit move shifts the texture by 0.1. With mapzoom 0.25 the offset (1 - 0.25)/2 =
			// 0.375 centres a quarter-size window.
			float x_scaled = target.position.z / mapscl;
			float y_scaled = target.position.x / mapscl;
			float zoom_offset = (1 - mapzoom) / 2;
			
			circ.renderer.materials[0].SetTextureOffset ("_MainTex", new Vector2(zoom_offset + y_scaled, zoom_offset + x_scaled));
			circ.renderer.materials[0].SetTextureScale ("_MainTex", new Vector2(mapzoom, mapzoom));
		
			float roty = target.eulerAngles.y;
		
			circ.localEulerAngles = new Vector3(0, 0, -roty);
		
			for (int i = 0; i < aiPlayers; i++)
			{
				// Past 190 units the marker is hidden. Closer in, the AI's position in the
				// target's local space is scaled by radarScl, with x negated and local z used as
				// the marker's y.
				if(Vector3.Distance(target.position, aiTarget[i].position) < 190f)
				{
						
					aiPoint[i].renderer.enabled = true;
					Vector3 dir = target.InverseTransformPoint(aiTarget[i].position);
			
					aiPoint[i].localPosition = new Vector3(-dir.x*radarScl, dir.z*radarScl, 0);
				}
				else
				{
					aiPoint[i].renderer.enabled = false;
				}
			}
		}
	}
}
