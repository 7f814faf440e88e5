/*
 * Shows a death screen: OnGUI covers the screen with BlackColor and labels the days survived,
 * while Update polls R to load scene index 2 and Enter to unlock the cursor and load scene index
 * 1.
 */
using System;

[System.Serializable]
public class DeadCamera : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUISkin MainSkin;
    public UnityEngine.GUISkin DetailSkin;
    public UnityEngine.Texture BlackColor;
    int Level;

    public void Update()
    {
        if (UnityEngine.Input.GetKeyDown("r")) UnityEngine.Application.LoadLevel(2);
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Return))
        {
            UnityEngine.Screen.lockCursor = false;
            UnityEngine.Application.LoadLevel(1);
        }
    }
    public void OnGUI()
    {
        UnityEngine.GUI.skin = MainSkin;
        UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0,0, UnityEngine.Screen.width, UnityEngine.Screen.height), BlackColor);
        UnityEngine.GUI.Label(new UnityEngine.Rect( (UnityEngine.Screen.width / 2) - 275, (UnityEngine.Screen.height / 2) - 160 , 512, 64), "You Died");
        UnityEngine.GUI.skin = DetailSkin;
        // Level plus one is shown, so Level 0 reads as 1 days; the spawner is looked up by name on
        // every GUI pass.
        UnityEngine.GUI.Label(new UnityEngine.Rect((UnityEngine.Screen.width / 2) - 355, (UnityEngine.Screen.height / 2) - 160 + 70, 700, 256), "You are have died after living " + (UnityEngine.GameObject.Find("ZombieSpawner").GetComponent<ZombieSpawnController>().Level + 1) + " days\n\nPress 'R' to restart\nPress 'Enter' to return to main menu");
    }
}
