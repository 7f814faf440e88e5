/*
 * Runs the player: Update reads keys for pause, inventory, console, cursor lock, movement, jumping
 * and death, and casts a ray down to find which surface sound set applies. FixedUpdate uses that
 * set to play two alternating footstep sounds. OnGUI draws the HUD, inventory window, pause
 * overlay and cheat console. The shop keeps five parallel ArrayLists filled by AddItem in Start,
 * all read with the same index. Buying or using an item calls BroadcastMessage with the name
 * stored in FunctionList, which reaches the heal and weapon methods at the bottom of the class.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class PlayerController : MonoBehaviour
{
	public bool CanJump;

	public Texts Textures;

	public float StepLength = 10;

	public float Money;

	public GameObject DeadCamera;

	public ObjectsTypes[] SoundTypes;

	public int Health = 100;

	public bool GodMode;

	private RaycastHit rayc;

	private bool Step;

	private float interval;

	/// <summary>
	/// -1 means no surface tag has matched yet. Step is only set after a match has set this, so
	/// FixedUpdate's unchecked index is at least 0 whenever it plays a sound.
	/// </summary>
	private int soundindex = -1;

	/// <summary>
	/// Field used as the loop counter in Update.
	/// </summary>
	private int i;

	public bool Move;

	private bool Jump;

	public bool inv;

	private Rect Wnd = new Rect(0, 0, 0, 0);

	/// <summary>
	/// Shop names; CostList holds each cost as a string, which Inventory parses.
	/// </summary>
	private ArrayList ItemList = new ArrayList();

	private ArrayList CostList = new ArrayList();

	private ArrayList ItemsInfo = new ArrayList();

	/// <summary>
	/// Items the player owns. Medics can appear several times; a weapon appears at most once.
	/// </summary>
	private ArrayList Items = new ArrayList();

	private ArrayList FunctionList = new ArrayList();

	/// <summary>
	/// "1" means the shop entry can still be bought, "0" means it is owned.
	/// </summary>
	private ArrayList EnList = new ArrayList();

	private string CurrentItem;

	/// <summary>
	/// True when CurrentItem was picked from the owned column, false when it was picked from the
	/// shop column.
	/// </summary>
	private bool left;

	public bool pause;

	public bool End;

	private bool console;

	private string consoleInput = string.Empty;

	private string consoleText = "Console\n";

	public virtual void Start()
	{
		// A 700-wide window, centred horizontally.
		Wnd = new Rect(Screen.width / 2 - 350, 50, 700, 740);
		// The order of these calls sets the index each item has in every parallel list.
		AddItem("Light medic", "150", "Light medic\n+15 HP", "LightMedic");
		AddItem("Average medic", "200", "Average medic\n+25 HP", "AverageMedic");
		AddItem("Large medic", "400", "Large medic\n+50 HP", "LargeMedic");
		AddItem("Pistol", "150", "Pistol\nDamage: 40\nFire interval: 3\nAccuracy: 25\nReload time: 5", "Pistol");
		AddItem("UMP-45", "600", "UMP-45\nDamage: 50\nFire interval: 1.5\nAccuracy: 15\nReload time: 4", "MP5");
		AddItem("Shotgun", "1200", "Shotgun\nDamage: 200\nFire interval: 6\nAccuracy: 40\nReload time: 15", "Shotgun");
		AddItem("Type-95", "2500", "Type-95\nDamage: 100\nFire interval: 1\nAccuracy: 20\nReload time: 7", "Type95");
		// Also sets the pistol's shop entry to "0", so it starts owned.
		AddInventory("Pistol");
	}

	public virtual void Update()
	{
		if (pause)
		{
			// While paused, Enter restores normal time and loads scene 1.
			if (Input.GetKeyDown(KeyCode.Return))
			{
				Time.timeScale = 1;
				Screen.lockCursor = false;
				Application.LoadLevel(1);
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			TogglePause();
		}
		if (Input.GetKeyDown("b") && !pause)
		{
			ToggleInventory();
		}
		if (Input.GetKeyDown(KeyCode.BackQuote)) console = !console;
		if (Input.GetMouseButtonDown(0) && !(Time.timeScale <= 0) && !pause)
		{
			Screen.lockCursor = true;
		}
		// Move is set while any of these keys is held and cleared in any frame where one is
		// released; if another key is still held, the next frame sets it again.
		if (Input.GetKey("w") || Input.GetKey("s") || Input.GetKey("a") || Input.GetKey("d"))
		{
			Move = true;
		}
		if (Input.GetKeyUp("w") || Input.GetKeyUp("s") || Input.GetKeyUp("a") || Input.GetKeyUp("d"))
		{
			Move = false;
		}
		// A ray 4.5 units straight down finds the ground. A hit on a tag not in SoundTypes leaves
		// Step and soundindex unchanged. No hit clears Step, which stops footsteps in the air.
		if (Physics.Raycast(this.transform.position, new Vector3(0, -1, 0), out rayc, 4.5f))
		{
			for (i = 0; i < this.SoundTypes.Length; i++)
			{
				if (rayc.transform.tag == SoundTypes[i].TagName)
				{
					soundindex = i;
					if (Jump)
					{
						Camera.main.audio.clip = SoundTypes[soundindex].FallSound;
						Camera.main.audio.Play();
						Jump = false;
					}
					if (Move)
					{
						Step = true;
					}
					break;
				}
			}
		}
		else
		{
			Step = false;
		}
		// Fall sets Jump 0.05 s later, so the landing sound plays on the first ground hit after
		// that delay. The !Jump check stops a repeat jump until landing has cleared it.
		if (Input.GetKeyDown(KeyCode.Space) && CanJump && !Jump)
		{
			if (soundindex >= 0)
			{
				audio.clip = SoundTypes[soundindex].JumpSound;
				audio.Play();
			}
			Invoke("Fall", 0.05f);
		}
		if (Health <= 0)
		{
			// The dead camera spawns at the player's pose before the player object is destroyed.
			Instantiate(this.DeadCamera, this.transform.position, this.transform.rotation);
			UnityEngine.Object.Destroy(this.gameObject);
		}
		// Forces the pause screen; TogglePause ignores Escape once End is set, so only Enter
		// leaves.
		if (End)
		{
			pause = true;
		}
	}

	public virtual void FixedUpdate()
	{
		if (Step && Move)
		{
			// Each fixed step adds 0.1. With StepLength 10, the first sound plays once interval
			// reaches the 10–10.1 window; the extra 0.1 moves it past that window. The second
			// sound plays at 20–20.1 and interval resets. Interval is kept when walking stops.
			interval += 0.1f;
			if (!(interval < StepLength) && !(interval > StepLength + 0.1f))
			{
				audio.clip = SoundTypes[soundindex].StepSound;
				audio.Play();
				interval += 0.1f;
			}
			if (!(interval < StepLength * 2) && !(interval > StepLength * 2 + 0.1f))
			{
				audio.clip = SoundTypes[soundindex].StepSoundTwo;
				audio.Play();
				interval = 0;
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = Textures.Gui;
		GUI.DrawTexture(new Rect(Screen.width / 2 - Textures.CrosCursor.width / 2 + 16, Screen.height / 2 - Textures.CrosCursor.height / 2 + 16, Textures.CrosCursor.width / 2, Textures.CrosCursor.height / 2), Textures.CrosCursor);
		GUI.DrawTexture(new Rect(50, Screen.height - Textures.HUDHPTexture.height, Textures.HUDHPTexture.width, Textures.HUDHPTexture.height), Textures.HUDHPTexture);
		GUI.Label(new Rect(70, Screen.height - 180, 200, 100), RuntimeServices.op_Addition(Health, "%"));
		GUI.DrawTexture(new Rect(Screen.width - Textures.HUDHPTexture.width - 40, Screen.height - Textures.HUDHPTexture.height, Textures.HUDHPTexture.width, Textures.HUDHPTexture.height), Textures.HUDHPTexture);
		// Shows clip size and clip count from the WeaponSystem component via late-bound calls, as
		// "size/clips".
		GUI.Label(new Rect(Screen.width - Textures.HUDHPTexture.width - 10, Screen.height - 180, 200, 100), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.Invoke(GetComponent("WeaponSystem"), "GetClipSize", new object[0]), "/"), RuntimeServices.Invoke(GetComponent("WeaponSystem"), "GetClips", new object[0])));
		if (inv)
		{
			// The window id is ignored; the callback only draws Inventory.
			GUI.Window(0, Wnd, windowId => Inventory(), "Inventory");
		}
		GUI.Label(new Rect(0, Screen.height - 60, Screen.width, 50), RuntimeServices.op_Addition(Money, "$"));
		if (pause)
		{
			GUI.skin = Textures.GuiPause;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Textures.BlackColor);
			if (!End)
			{
				GUI.Label(new Rect(Screen.width / 2 - 270, Screen.height / 2 - 110, 512, 64), "Pause");
			}
			else
			{
				GUI.Label(new Rect(Screen.width / 2 - 270, Screen.height / 2 - 110, 512, 64), "You Survived!");
			}
			GUI.skin = Textures.GuiPause2;
			GUI.Label(new Rect(Screen.width / 2 - 360, Screen.height / 2 - 110 + 70, 700, 128), "Press 'Enter' to return to main menu");
		}
		if (console)
		{
			GUI.TextArea(new Rect(0, Screen.height - 140, Screen.width, 120), consoleText);
			consoleInput = GUI.TextField(new Rect(0, Screen.height - 20, Screen.width - 70, 20), consoleInput);
			// Commands must match exactly, and case matters. Unknown input is simply cleared.
			if (GUI.Button(new Rect(Screen.width - 65, Screen.height - 20, 65, 20), "Enter"))
			{
				if (consoleInput == "god")
				{
					GodMode = !GodMode;
					if (GodMode)
					{
						consoleText = RuntimeServices.op_Addition(consoleText, "\nGod mode enabled");
					}
					if (!GodMode)
					{
						consoleText = RuntimeServices.op_Addition(consoleText, "\nGod mode disabled");
					}
				}
				if (consoleInput == "give ump-45")
				{
					// AddInventory skips a weapon that is already owned or when 19 or more items
					// are held. The broadcast and message still happen either way.
					AddInventory("UMP-45");
					BroadcastMessage("ActivateWeapon", 1);
					consoleText = RuntimeServices.op_Addition(consoleText, "\nUMP-45 Added in inventory");
				}
				if (consoleInput == "give shotgun")
				{
					AddInventory("Shotgun");
					BroadcastMessage("ActivateWeapon", 3);
					consoleText = RuntimeServices.op_Addition(consoleText, "\nShotgun Added in inventory");
				}
				if (consoleInput == "give type-95")
				{
					AddInventory("Type-95");
					BroadcastMessage("ActivateWeapon", 4);
					consoleText = RuntimeServices.op_Addition(consoleText, "\nType-95 Added in inventory");
				}
				if (consoleInput == "give medic")
				{
					AddInventory("Large medic");
					consoleText = RuntimeServices.op_Addition(consoleText, "\nLarge medic Added in inventory");
				}
				if (consoleInput == "give money")
				{
					Money += 1000;
					consoleText = RuntimeServices.op_Addition(consoleText, "\n1000$ Added");
				}
				if (consoleInput == "give all")
				{
					Money += 1000;
					AddInventory("UMP-45");
					BroadcastMessage("ActivateWeapon", 1);
					AddInventory("Shotgun");
					BroadcastMessage("ActivateWeapon", 3);
					AddInventory("Type-95");
					BroadcastMessage("ActivateWeapon", 4);
					AddInventory("Large medic");
					consoleText = RuntimeServices.op_Addition(consoleText, "\nAll Added");
				}
				consoleInput = string.Empty;
			}
		}
	}

	public virtual void Inventory()
	{
		// The lower group lists owned items on the left and shop items on the right. Clicking
		// either one selects it.
		GUI.BeginGroup(new Rect(20, 220, 680, 500));
		GUI.Box(new Rect(0, 0, 320, 500), "Available items");
		if (Items.Count > 0)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				if (GUI.Button(new Rect(5, 30 + i * 25, 310, 20), (string)Items[i]))
				{
					left = true;
					CurrentItem = (string)Items[i];
				}
			}
		}
		GUI.Box(new Rect(340, 0, 320, 500), "Buy items");
		if (ItemList.Count > 0)
		{
			for (int k = 0; k < ItemList.Count; k++)
			{
				if (GUI.Button(new Rect(345, 30 + k * 25, 310, 20), (string)ItemList[k]))
				{
					left = false;
					CurrentItem = (string)ItemList[k];
				}
			}
		}
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(20, 30, 680, 250));
		GUI.Box(new Rect(0, 0, 660, 170), "Item info");
		if (CurrentItem != null)
		{
			GUI.skin = Textures.InfoSkin;
			// Owned items are found by their shop name, so both columns share one index.
			int index = ItemList.IndexOf(CurrentItem);
			int cost = UnityBuiltins.parseInt((string)CostList[index]);
			// Integer division truncates here. For example, cost 150 gives 150/100=1, then
			// 1*15*100/100=15, then 15/2=7. Cost 600 gives 45 and 2500 gives 187.
			float patronsCost = Mathf.Round(cost / 100 * 15 * 100 / 100 / 2);
			string info = ItemsInfo[index] + "\nCost: " + CostList[index];
			if (CurrentItem == "Light medic" || CurrentItem == "Average medic" || CurrentItem == "Large medic")
			{
				GUILayout.Label(info);
			}
			else
			{
				GUILayout.Label(info + "\nPatrons cost: " + patronsCost.ToString());
			}

			// Shows Buy only for a shop pick that is still enabled and not the pistol. Owned items
			// and disabled shop picks get Use instead. Medic entries stay "1", so they can be
			// bought again.
			if (!left && (string)EnList[index] != "0" && CurrentItem != "Pistol")
			{
				// The button is checked first, so a click without enough money does nothing.
				if (GUI.Button(new Rect(590, 140, 60, 20), "Buy") && Money >= cost)
				{
					Money -= cost;
					AddInventory(CurrentItem);
					if (CurrentItem != "Light medic" && CurrentItem != "Average medic" && CurrentItem != "Large medic")
					{
						// Runs the weapon's method at once, which closes the inventory and equips
						// the weapon.
						BroadcastMessage((string)FunctionList[index]);
					}
					if (CurrentItem != "Light medic" && CurrentItem != "Average medic" && CurrentItem != "Large medic")
					{
						EnList[index] = "0";
					}
				}
			}
			else
			{
				if (GUI.Button(new Rect(590, 140, 60, 20), "Use"))
				{
					// Weapon methods close the inventory. A medic removes its first stored copy
					// and clears the selection.
					BroadcastMessage((string)FunctionList[index]);
					if (CurrentItem == "Light medic" || CurrentItem == "Average medic" || CurrentItem == "Large medic")
					{
						Items.Remove(CurrentItem);
						CurrentItem = null;
					}
				}
				// Medics get no patrons button. For weapons, the weapon is found by its shop name
				// in WeaponSystem and MaxClipSize is added to its Clips.
				if (CurrentItem != "Light medic" && CurrentItem != "Average medic" && CurrentItem != "Large medic" && GUI.Button(new Rect(470, 140, 110, 20), "Buy patrons"))
				{
					if (Money >= patronsCost)
					{
						Component component = GetComponent("WeaponSystem");
						object weaponIndex = UnityRuntimeServices.Invoke(component, "FindByName", new object[] { ItemList[index] }, typeof(MonoBehaviour));
						object weapon = RuntimeServices.GetSlice(component, "Weapons", new object[] { weaponIndex });
						RuntimeServices.SetProperty(weapon, "Clips", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(weapon, "Clips"), UnityRuntimeServices.GetProperty(weapon, "MaxClipSize")));
						Money -= patronsCost;
					}
				}
			}
		}
		GUI.EndGroup();
	}

	public virtual void Fall()
	{
		Jump = true;
	}

	/// <summary>
	/// Health has no lower clamp here; Update handles values of 0 or below.
	/// </summary>
	public virtual void ApplyDamage(int Damage)
	{
		if (!GodMode)
		{
			Health -= Damage;
		}
	}

	/// <summary>
	/// Appends one entry to each of the five parallel lists, so their indices stay aligned. Each
	/// new entry starts buyable.
	/// </summary>
	public virtual void AddItem(object ObjName, object Cost, string Info, object Func)
	{
		ItemList.Add(ObjName);
		CostList.Add(Cost);
		ItemsInfo.Add(Info);
		FunctionList.Add(Func);
		EnList.Add("1");
	}

	/// <summary>
	/// Medics stack with no limit. Other items are added once, only while fewer than 19 items are
	/// held, and their shop entry is then marked "0".
	/// </summary>
	public virtual void AddInventory(string Name)
	{
		if (Name == "Average medic" || Name == "Light medic" || Name == "Large medic")
		{
			Items.Add(Name);
		}
		else if (Items.Count < 19 && Items.IndexOf(Name) == -1)
		{
			Items.Add(Name);
			EnList[ItemList.IndexOf(Name)] = "0";
		}
	}

	/// <summary>
	/// Opening freezes time, frees the cursor and sets MouseLook sensitivity to 0. Closing restores
	/// time, cursor lock and a sensitivity of 5.
	/// </summary>
	public virtual void ToggleInventory()
	{
		inv = !inv;
		if (inv)
		{
			Time.timeScale = 0;
			Screen.lockCursor = false;
			RuntimeServices.SetProperty(GetComponent("MouseLook"), "sensitivityX", 0);
			RuntimeServices.SetProperty(Camera.main.GetComponent("MouseLook"), "sensitivityY", 0);
		}
		else
		{
			Screen.lockCursor = true;
			Time.timeScale = 1;
			RuntimeServices.SetProperty(GetComponent("MouseLook"), "sensitivityX", 5);
			RuntimeServices.SetProperty(Camera.main.GetComponent("MouseLook"), "sensitivityY", 5);
		}
	}

	/// <summary>
	/// Ignored after the end or while the inventory is open. The console is closed in every case.
	/// </summary>
	public virtual void TogglePause()
	{
		if (!End && !inv)
		{
			Screen.lockCursor = !Screen.lockCursor;
			pause = !pause;
			if (pause)
			{
				Time.timeScale = 0;
				RuntimeServices.SetProperty(GetComponent("MouseLook"), "sensitivityX", 0);
				RuntimeServices.SetProperty(Camera.main.GetComponent("MouseLook"), "sensitivityY", 0);
			}
			else
			{
				Time.timeScale = 1;
				RuntimeServices.SetProperty(GetComponent("MouseLook"), "sensitivityX", 5);
				RuntimeServices.SetProperty(Camera.main.GetComponent("MouseLook"), "sensitivityY", 5);
			}
		}
		console = false;
	}

	/// <summary>
	/// Heals and clamps to 100; for example, 90 + 15 gives 100.
	/// </summary>
	public virtual void LightMedic()
	{
		Health += 15;
		if (Health > 100)
		{
			Health = 100;
		}
	}

	public virtual void AverageMedic()
	{
		Health += 25;
		if (Health > 100)
		{
			Health = 100;
		}
	}

	public virtual void LargeMedic()
	{
		Health += 50;
		if (Health > 100)
		{
			Health = 100;
		}
	}

	/// <summary>
	/// Closes the inventory it was used from, then activates and switches to weapon slot 2. The
	/// other weapon methods use slots 1, 3 and 4.
	/// </summary>
	public virtual void Pistol()
	{
		ToggleInventory();
		BroadcastMessage("ActivateWeapon", 2);
		BroadcastMessage("ChangeWeapon", 2);
	}

	public virtual void MP5()
	{
		ToggleInventory();
		BroadcastMessage("ActivateWeapon", 1);
		BroadcastMessage("ChangeWeapon", 1);
	}

	public virtual void Shotgun()
	{
		ToggleInventory();
		BroadcastMessage("ActivateWeapon", 3);
		BroadcastMessage("ChangeWeapon", 3);
	}

	public virtual void Type95()
	{
		ToggleInventory();
		BroadcastMessage("ActivateWeapon", 4);
		BroadcastMessage("ChangeWeapon", 4);
	}
}
