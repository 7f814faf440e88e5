/*
 * Drives menu buttons. Hovering tints the renderer grey, and leaving restores white. A click
 * broadcasts the method named in Action to this object and its children, so one of the handlers
 * below runs with the Param values set in the inspector. Setting SimpleText makes the object
 * ignore both hover and click.
 */
using System;
using UnityEngine;

[Serializable]
public class Buttons : MonoBehaviour
{
	public bool SimpleText;
	public string Action;

	public int Param1;
	public int Param2;

	public float Param3;

	public void OnMouseEnter()
	{
		if(SimpleText == false) renderer.material.color = Color.grey;
	}

	public void OnMouseExit()
	{
		if(SimpleText == false) renderer.material.color = Color.white;
	}

	public void OnMouseDown()
	{
		if(SimpleText == false) BroadcastMessage(Action);
	}

	public void NewGame()
	{
		Application.LoadLevel(2);
	}
	
	public void GoToOptions()
	{
		// Param1 0 plays the options camera animation and turns Logotypes drawing off; 1 reverses
		// both.
		if(Param1 == 0)
		{
			GameObject.Find("Camera").animation.Play("Options");
			Camera.main.GetComponent<Logotypes>().draw = false;
		}

		if(Param1 == 1)
		{
			Camera.main.GetComponent<Logotypes>().draw = true;
			GameObject.Find("Camera").animation.Play("OptionsBack");
		}
	}

	public void Resolutions()
	{
		// Param1 is the width and Param2 the height; the current fullscreen state is kept.
		Screen.SetResolution(Param1, Param2, Screen.fullScreen);
	}

	public void Fullscreen()
	{
		if(Param1 == 1)
			Screen.fullScreen = true;

		else
			Screen.fullScreen = false;
	}

	public void Quality()
	{
		// Param1 values other than 1, 2 or 3 leave the quality level unchanged.
		if(Param1 == 1)
			QualitySettings.currentLevel = QualityLevel.Fastest;

		if(Param1 == 2)
			QualitySettings.currentLevel = QualityLevel.Good;

		if(Param1 == 3)
			QualitySettings.currentLevel = QualityLevel.Fantastic;
	}

	public void Volume()
	{
		AudioListener.volume = Param3;
	}

	public void Controls()
	{
		if(Param1 == 0)
		{
			GameObject.Find("Camera").animation.Play("Help");
			Camera.main.GetComponent<Logotypes>().draw = false;
		}
		
		if(Param1 == 1)
		{
			GameObject.Find("Camera").animation.Play("HelpBack");
			Camera.main.GetComponent<Logotypes>().draw = true;
		}
	}

	public void Exit()
	{
		GameObject.Find("Camera").animation.Play("Exit");
		Camera.main.GetComponent<Logotypes>().draw = false;
	}

	public void Update()
	{
	}
}
