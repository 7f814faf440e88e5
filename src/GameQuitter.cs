/*
 * On exit, opens play.url beside the data folder, launches fscommand/wgame.exe there if that file
 * exists, then quits the application.
 */
using System;
using UnityEngine;
using System.Diagnostics;
using System.IO;

[Serializable]
public class GameQuitter : MonoBehaviour
{
	public void Update()
	{
	}

	public void ExitGame()
	{
		string _page = "file:///" + Application.dataPath + "/../" + "play.url";
		Application.OpenURL(_page); 
		
		string fscommand = Application.dataPath + "/../fscommand/" + "wgame.exe";
		
		if(File.Exists(fscommand) == true)
		{
			Process GamePr = new Process();
			
			GamePr.StartInfo.FileName = fscommand;
			GamePr.Start();
		}
		
		Application.Quit();
	}
}
