using System;

[System.Serializable]
public class Logotypes : UnityEngine.MonoBehaviour 
{
    public UnityEngine.Texture PrimaryLogo;
    public UnityEngine.Texture SecondaryLogo;
    bool hovering;
    public bool draw = true;
    UnityEngine.WWW www;
    UnityEngine.WWW www2;
    public void Update()
    {
        if (UnityEngine.Input.GetMouseButtonUp(0) && hovering && draw)
        {
            string Path = "file:///" + UnityEngine.Application.dataPath + "/../" + "website.url";
            UnityEngine.Application.OpenURL(Path);
        }
    }
    public void Start()
    {
        string Path = "file:///" + UnityEngine.Application.dataPath + "/../fsdata/" + "logo_na.png";
        www = new UnityEngine.WWW(Path);
        PrimaryLogo = www.texture;
        string Path2 = "file:///" + UnityEngine.Application.dataPath + "/../fsdata/" + "logo_a.png";
        www2 = new UnityEngine.WWW(Path2);
        SecondaryLogo = www2.texture;
    }
    public void OnGUI()
    {
        // The logos are read once both loads finish; until then WWW gives an 8x8 placeholder.
        if (www != null && www.isDone && www2.isDone)
        {
            PrimaryLogo = www.texture;
            SecondaryLogo = www2.texture;
            // Clearing www makes this swap run only once.
            www = null;
        }
        if (PrimaryLogo.width > 8 && SecondaryLogo.width > 8 && draw)
        {
            UnityEngine.Event Event = UnityEngine.Event.current;
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(50, UnityEngine.Screen.height - 50 - PrimaryLogo.height, PrimaryLogo.width, PrimaryLogo.height), PrimaryLogo);
            // Example: screen height 600 and logo height 100 place the logo at y 450, so the mouse
            // counts as over it for y between 450 and 550.
            if (Event.mousePosition.x > 50 && Event.mousePosition.x < 50 + PrimaryLogo.width && Event.mousePosition.y > UnityEngine.Screen.height - 50 - PrimaryLogo.height && Event.mousePosition.y < UnityEngine.Screen.height - 50 - PrimaryLogo.height + PrimaryLogo.height)
            {
                UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(50, UnityEngine.Screen.height - 50 - PrimaryLogo.height, SecondaryLogo.width, SecondaryLogo.height), SecondaryLogo);
                hovering = true;
            }
            else hovering = false;
        }
        if(draw)UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 200, UnityEngine.Screen.height - 50, 400, 100), "Copyright © 2011 Example Publisher, Inc., Sample Developer");
    }
}
