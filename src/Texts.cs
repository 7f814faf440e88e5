using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity shows and saves the player's GUI skins and HUD textures in the editor.
/// </summary>
[Serializable]
public class Texts
{
	public GUISkin Gui;
	public GUISkin GuiPause;
	public GUISkin GuiPause2;
	public GUISkin InfoSkin;
	public Texture CrosCursor;
	public Texture HUDHPTexture;
	public Texture BlackColor;
}
