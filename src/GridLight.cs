/*
 * Fades a cell sprite's alpha using the colour read when the fade begins. FadeGrid counts alpha
 * down from 0.5 and, below zero, sets clear white and disables this component. FadeInGrid raises
 * alpha to 0.5 at double speed. Awake disables the component, so Update runs only once it is
 * enabled again.
 */
using UnityEngine;

public class GridLight : MonoBehaviour {

	float t= 0f;
	Color initialColor;
	bool fade;
	bool fadein;

	public void FadeGrid()
	{
		initialColor = GetComponent<SpriteRenderer>().color;
		fade = true;
		t = .5f;
	}

	public void FadeInGrid()
	{
		initialColor = GetComponent<SpriteRenderer>().color;
		fadein = true;
		t = 0f;
	}

	void Awake()
	{
		initialColor = GetComponent<SpriteRenderer>().color;
		this.enabled = false;
	}

	void Update()
	{
		if(fade)
		{
			t-= Time.deltaTime;
			GetComponent<SpriteRenderer>().color = new Color(initialColor.r,initialColor.g,initialColor.b,t);
			if(t<0)
			{
				fade = false;
				GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
				this.enabled = false;
			}
		}
		if(fadein)
		{
			t += Time.deltaTime*2f;
			GetComponent<SpriteRenderer>().color = new Color(initialColor.r,initialColor.g,initialColor.b,t);
			if(t > .5f)
			{
				fadein = false;
			}
		}
	}
}
