// Stand-in for NGUI's widgets: a label's text and colour, a sprite's colour. NGUI taps a button by SendMessage("OnClick").
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color;
}

public class UISprite : MonoBehaviour
{
	public Color color;
}
