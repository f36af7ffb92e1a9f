/*
 * Each frame sets this RectTransform's width to the parent's width and its height to realheight
 * times the smaller of width/1032 and height/600.
 */
using UnityEngine;

public class Header : MonoBehaviour
{
	public RectTransform parentsize;
	public float realwidth;
	public float realheight;

	void Update(){
		float cw = parentsize.rect.width / 1032.0f;
		float ch = parentsize.rect.height / 600.0f;
		float calc = 0;
		if (cw < ch)
			calc = cw;
		else
			calc = ch;
		this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(parentsize.rect.width, realheight*calc);
	}

}
