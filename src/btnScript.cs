/*
 * Declares inspector settings for a text-mesh button: label text, a click action name, switch
 * labels and state, normal and highlight colours, and hover and click sounds. Its Start, Update
 * and mouse callbacks have empty bodies.
 */
using UnityEngine;

public class btnScript : MonoBehaviour {
	
	public UnityEngine.TextMesh txtMesh;
	public Transform btn;
	
	protected float clicked = 0;
	public string txt = "";
	public string clickAction = "";	
	
	protected Color txtcolor;
	
	public bool switchBtn = false;
	public string swchBtnString = "Switch: ";
	public string swchBtnString_true = "On";
	public string swchBtnString_false = "Off";
	
	public bool switchState = true;
	
	public bool customColors = false;
		
		public Color txtColor;
		public Color txtHLcolor;
	protected bool selected = false;
	
	public AudioClip overSnd;
	public AudioClip clickSnd;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnMouseEnter()
	{
		
	}
	
	void OnMouseExit()
	{
		
	}
	
	void OnMouseDown()
	{
		
	}
}
