using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Splash screen: fades splash2.jpg and then splash1.jpg, both loaded from fsdata beside the data
/// folder, then loads scene 1.
/// </summary>
[Serializable]
public class Titles : MonoBehaviour
{
	private Texture lg1;

	private Texture lg2;

	private float time;

	private float a1;

	private float a2;

	private bool ok;

	private bool l1 = true;

	private bool l2 = true;

	private WWW www;

	private WWW www2;

	public bool Russian;

	public Texture SplashTexture1;

	public Texture SplashTexture2;

	public string Txt = "Кладбищенский Воин";

	public virtual void Update()
	{
	}

	public virtual void Start()
	{
		UnityRuntimeServices.Invoke(GetComponent("WinAPI"), "SetTitle", new object[2]
		   {
			"Me Alone",
			Txt
		   }, typeof(MonoBehaviour));
		www = new WWW("file:///" + Application.dataPath + "/../fsdata/" + "splash2.jpg");
		if (www.texture != null)
		{
			lg1 = www.texture;
		}
		www2 = new WWW("file:///" + Application.dataPath + "/../fsdata/" + "splash1.jpg");
		if (www2.texture != null)
		{
			lg2 = www2.texture;
		}
	}

	public virtual void FixedUpdate()
	{
		// The textures are read and the timer starts only after both loads finish; until then WWW
		// gives an 8x8 placeholder. At 0.1 per fixed step, 60 units take 600 steps.
		if (www.isDone && www2.isDone)
		{
			if (time == 0)
			{
				lg1 = www.texture;
				lg2 = www2.texture;
			}
			time += 0.1f;
		}
	}

	public virtual void OnGUI()
	{
		if (www.isDone && www2.isDone)
		{
			if (!(time <= 0) && !(time >= 30))
			{
				if (lg1.width > 8)
				{
					// In each 30-unit phase, alpha rises for the first 10, holds for 10, and falls
					// for the last 10. Alpha follows the time, however often OnGUI is called.
					if (!(time <= 0) && !(time >= 10))
					{
						a1 = time / 10;
					}
					if (!(time <= 20) && !(time >= 30))
					{
						a1 = (30 - time) / 10;
					}
					Color color = GUI.color;
					color.a = a1;
					GUI.color = color;
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), lg1, ScaleMode.ScaleToFit, true);
				}
				else
				{
					// An image 8 px wide or less is treated as missing, so its phase is skipped.
					time = 31;
				}
			}
			if (!(time <= 30) && !(time >= 60))
			{
				if (lg2.width > 8)
				{
					if (!(time <= 30) && !(time >= 40))
					{
						a2 = (time - 30) / 10;
					}
					if (!(time <= 50) && !(time >= 60))
					{
						a2 = (60 - time) / 10;
					}
					Color color2 = GUI.color;
					color2.a = a2;
					GUI.color = color2;
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), lg2, ScaleMode.ScaleToFit, true);
				}
				else
				{
					time = 61;
				}
			}
			if (!(time <= 60))
			{
				if (!Russian)
				{
					Application.LoadLevel(1);
				}
				else
				{
					Application.LoadLevel(1);
				}
			}
		}
	}
}
