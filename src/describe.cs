/*
 * Each frame reads the saved "badge" number and writes matching text into this object's GUIText.
 * It writes a tournament title when title is set and a longer description when desc is set.
 */
using System;
using UnityEngine;

[Serializable]
public class describe : MonoBehaviour
{
	
	public bool title;
	
	public bool desc;
	
	public describe()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		// Badge values 1 to 10 each select one title, and any other value leaves the text as it
		// was. Only badge 1 has a description; with both flags set, the description overwrites the
		// title because it is written later.
		float badge = PlayerPrefs.GetFloat("badge");
		if (this.title)
		{
			if (badge == 1)
			{
				base.guiText.text = "monster truck challenge";
			}
			if (badge == 2)
			{
				base.guiText.text = "evolution tournament";
			}
			if (badge == 3)
			{
				base.guiText.text = "perak tournament";
			}
			if (badge == 4)
			{
				base.guiText.text = "sunshine tournament";
			}
			if (badge == 5)
			{
				base.guiText.text = "demolition tournament";
			}
			if (badge == 6)
			{
				base.guiText.text = "trophy tournament";
			}
			if (badge == 7)
			{
				base.guiText.text = "america monster truck";
			}
			if (badge == 8)
			{
				base.guiText.text = "red bull championship";
			}
			if (badge == 9)
			{
				base.guiText.text = "hot rhino championship";
			}
			if (badge == 10)
			{
				base.guiText.text = "monster truck madness";
			}
		}
		if (this.desc && badge == 1)
		{
			base.guiText.text = "burn your engine and show off your madness at this asian\nchallenge, malaysia truly asia. \n\n" + "location : malaysia\n" + "difficulty : normal";
		}
	}
	
	public virtual void Main()
	{
	}
}
