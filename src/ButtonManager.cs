/*
 * Click handlers for UI buttons, with one script shared by many buttons, each wired to one or more
 * public methods. Most handlers forward to the GameManager or HomeManager singleton through
 * SingletonMono, load a scene by name, or flip the mute flag kept in HomeManager.mute and
 * PlayerPrefs. Betting state lives on GameManager and is shared by all buttons: a tile tap (Bau
 * through Nai) sets loaidangdanh and curChoice and moves the one cover object. A denomination tap
 * sets menhGiaDangDanh and adds to tongtien once a tile is chosen. The static disableButton and
 * GameManager.chuaxoc gate both steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonManager : MonoBehaviour {
	/// <summary>
	/// Set on the first CheckChangeButtonImage call for this button, so each button instance runs
	/// at most one highlight loop. It is never reset here.
	/// </summary>
	private bool isCheck;
	// Use this for initialization
	void Start () {
		// Only the object named "sound" adjusts its sprite at start. HomeManager.mute == 1 shows
		// the mute sprite; any other value shows the sound sprite.
		if (name == "sound") {
			if (HomeManager.mute == 1) {
				transform.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Sprites/mute", typeof(Sprite));
			} else {
				transform.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Sprites/sound", typeof(Sprite));
			}
		} 
	}


	/// <summary>
	/// Static, so one value is shared by every ButtonManager in the scene. While it is true, Xoc,
	/// Mo, every denomination bet and every tile selection are ignored. Nothing in this class sets
	/// it.
	/// </summary>
	public static bool disableButton=false;

	/// <summary>
	/// The Ko* handlers forward straight to the GameManager method of the same name.
	/// </summary>
	public void KoBau(){
		SingletonMono<GameManager>.instance.KoBau ();
	}
	public void KoCua(){
		SingletonMono<GameManager>.instance.KoCua ();
	}
	public void KoTom(){
		SingletonMono<GameManager>.instance.KoTom ();
	}
	public void KoCa(){
		SingletonMono<GameManager>.instance.KoCa ();
	}
	public void KoGa(){
		SingletonMono<GameManager>.instance.KoGa ();
	}
	public void KoNai(){
		SingletonMono<GameManager>.instance.KoNai ();
	}
	public void Next1Vong(){
		SingletonMono<GameManager>.instance.Next1Vong ();
	}
	public void Next2Vong(){
		SingletonMono<GameManager>.instance.Next2Vong ();
	}

	/// <summary>
	/// Agree, Remind and Cancel forward to HomeManager methods of the same name.
	/// </summary>
	public void Agree(){
		SingletonMono<HomeManager>.instance.Agree ();
	}
	public void Remind(){
		SingletonMono<HomeManager>.instance.Remind ();
	}
	public void Cancel(){
		SingletonMono<HomeManager>.instance.Cancel ();
	}
	/// <summary>
	/// FiveStar does not call a same-named method; it calls HomeManager.ShowCover.
	/// </summary>
	public void FiveStar(){
		SingletonMono<HomeManager>.instance.ShowCover ();
	}
	/// <summary>
	/// Play, LeaderBoard and Home load scenes by name, so each name must match a scene in the
	/// build.
	/// </summary>
	public void Play(){
		Application.LoadLevel("Main");
	}
	public void LeaderBoard(){
		Application.LoadLevel("LeaderBoard");
	}

	public void CancelRule(){
		SingletonMono<GameManager>.instance.CancelRule ();
	}
	/// <summary>
	/// Toggles mute for the Home scene. The sprite, the PlayerPrefs "mute" key and the music stay
	/// in step. The inner test reads the value just assigned, so muting always reaches StopMusic
	/// and unmuting always reaches PlayMusic.
	/// </summary>
	public void Sound(){
		if (HomeManager.mute == 0) {
			HomeManager.mute = 1;
			transform.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Sprites/mute", typeof(Sprite));
			PlayerPrefs.SetInt ("mute", 1);
			if (HomeManager.mute == 1) {
				SingletonMono<HomeManager>.instance.StopMusic ();
			} else {
				SingletonMono<HomeManager>.instance.PlayMusic ();
			}
		} else {
			HomeManager.mute = 0;
			transform.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Sprites/sound", typeof(Sprite));
			PlayerPrefs.SetInt ("mute", 0);
			if (HomeManager.mute == 1) {
				SingletonMono<HomeManager>.instance.StopMusic ();
			} else {
				SingletonMono<HomeManager>.instance.PlayMusic ();
			}
		}
	
	}
	/// <summary>
	/// Same toggle as Sound, but music is controlled through GameManager instead of HomeManager. It
	/// writes the same HomeManager.mute flag and PlayerPrefs key, so the setting carries across
	/// scenes.
	/// </summary>
	public void MainSound(){
		if (HomeManager.mute == 0) {
			HomeManager.mute = 1;
			transform.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Sprites/mute", typeof(Sprite));
			PlayerPrefs.SetInt ("mute", 1);
			if (HomeManager.mute == 1) {
				SingletonMono<GameManager>.instance.StopMusic ();
			} else {
				SingletonMono<GameManager>.instance.PlayMusic ();
			}
		} else {
			HomeManager.mute = 0;
			transform.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("Sprites/sound", typeof(Sprite));
			PlayerPrefs.SetInt ("mute", 0);
			if (HomeManager.mute == 1) {
				SingletonMono<GameManager>.instance.StopMusic ();
			} else {
				SingletonMono<GameManager>.instance.PlayMusic ();
			}
		}

	}
	public void Home(){
		Application.LoadLevel ("Home");
	}
	/// <summary>
	/// Xoc and Mo do nothing while disableButton is set.
	/// </summary>
	public void Xoc(){
		if (!disableButton) {
			SingletonMono<GameManager>.instance.Xoc ();
		}
	}
	public void Mo(){
		if (!disableButton) {
			SingletonMono<GameManager>.instance.Mo ();
		}
	}
	/// <summary>
	/// The denomination is recorded before the checks. A tap that places no bet still sets the
	/// amount that a later tile tap will add. A bet is added only when buttons are enabled, chuaxoc
	/// is false and a tile is chosen. Example: yourMoney 0 shows the not-enough-money message and
	/// leaves tongtien unchanged; yourMoney 3 raises tongtien by 1 and calls AddMoneyCard.
	/// </summary>
	public void Money1k(){
		StartCoroutine (CheckChangeButtonImage(1));
		SingletonMono<GameManager>.instance.menhGiaDangDanh = 1;
		// The three conditions are checked in order. A null curChoice means no tile has been
		// chosen, so nothing is added to tongtien.
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc && SingletonMono<GameManager>.instance.curChoice!=null) {
			if (SingletonMono<GameManager>.instance.yourMoney < 1) {
				StartCoroutine (SingletonMono<GameManager>.instance.ShowMessageBanKhongDuTien ());
				return;
			}

			SingletonMono<GameManager>.instance.tongtien++;
			SingletonMono<GameManager>.instance.AddMoneyCard ();
		}
	}
	/// <summary>
	/// Same flow as Money1k with an amount of 2. For example, yourMoney 1 shows the message, and
	/// yourMoney 2 adds 2.
	/// </summary>
	public void Money2k(){
		StartCoroutine (CheckChangeButtonImage(2));
		SingletonMono<GameManager>.instance.menhGiaDangDanh = 2;
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc && SingletonMono<GameManager>.instance.curChoice!=null) {
			if (SingletonMono<GameManager>.instance.yourMoney < 2) {
				StartCoroutine (SingletonMono<GameManager>.instance.ShowMessageBanKhongDuTien ());
				return;
			}
			SingletonMono<GameManager>.instance.tongtien+=2;
			SingletonMono<GameManager>.instance.AddMoneyCard ();
		}
	}
	/// <summary>
	/// Same flow as Money1k with an amount of 5.
	/// </summary>
	public void Money5k(){
		StartCoroutine (CheckChangeButtonImage(5));
		SingletonMono<GameManager>.instance.menhGiaDangDanh = 5;
		if (!disableButton && !SingletonMono<GameManager>.instance.chuaxoc && SingletonMono<GameManager>.instance.curChoice!=null) {
			if (SingletonMono<GameManager>.instance.yourMoney < 5) {
				StartCoroutine (SingletonMono<GameManager>.instance.ShowMessageBanKhongDuTien ());
				return;
			}

			SingletonMono<GameManager>.instance.tongtien+=5;
			SingletonMono<GameManager>.instance.AddMoneyCard ();
		}
	}
	/// <summary>
	/// Same flow as Money1k with an amount of 10. The balance test compares yourMoney with 10 only.
	/// </summary>
	public void Money10k(){
		StartCoroutine (CheckChangeButtonImage(10));
		SingletonMono<GameManager>.instance.menhGiaDangDanh = 10;
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc && SingletonMono<GameManager>.instance.curChoice!=null) {
			if (SingletonMono<GameManager>.instance.yourMoney < 10) {
				StartCoroutine (SingletonMono<GameManager>.instance.ShowMessageBanKhongDuTien ());
				return;
			}

			SingletonMono<GameManager>.instance.tongtien+=10;
			SingletonMono<GameManager>.instance.AddMoneyCard ();

		}
	}
	/// <summary>
	/// Same flow as Money1k with an amount of 20. For example, yourMoney 15 shows the message and
	/// returns before tongtien changes.
	/// </summary>
	public void Money20k(){
		StartCoroutine (CheckChangeButtonImage(20));
		SingletonMono<GameManager>.instance.menhGiaDangDanh = 20;
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc && SingletonMono<GameManager>.instance.curChoice!=null) {
			if (SingletonMono<GameManager>.instance.yourMoney < 20) {
				StartCoroutine (SingletonMono<GameManager>.instance.ShowMessageBanKhongDuTien ());
				return;
			}

			SingletonMono<GameManager>.instance.tongtien+=20;
			SingletonMono<GameManager>.instance.AddMoneyCard ();
		}

	}
	/// <summary>
	/// Asks GameManager to play the hide animation of the money bar that the tile handlers show.
	/// </summary>
	public void CloseBarTien(){
		SingletonMono<GameManager> .instance.PlayAnimHideBarTien();
	}
	/// <summary>
	/// Same flow as Money1k with an amount of 40.
	/// </summary>
	public void Money40k(){
		StartCoroutine (CheckChangeButtonImage(40));
		SingletonMono<GameManager>.instance.menhGiaDangDanh = 40;
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc && SingletonMono<GameManager>.instance.curChoice!=null) {
			if (SingletonMono<GameManager>.instance.yourMoney < 40) {
				StartCoroutine (SingletonMono<GameManager>.instance.ShowMessageBanKhongDuTien ());
				return;
			}

			SingletonMono<GameManager>.instance.tongtien+=40;
			SingletonMono<GameManager>.instance.AddMoneyCard ();
		}
	}
	/// <summary>
	/// Selects the Bau tile as the bet target. Each tap opens the money bar and sets loaidangdanh.
	/// The cover moves, and the current denomination is added, only when this tile is not already
	/// curChoice (compared by instance ID). Example: menhGiaDangDanh is 5, tap Bau then Cua, and
	/// tongtien rises by 10. Tapping Bau again adds nothing.
	/// </summary>
	public void Bau(){
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc) {
			SingletonMono<GameManager>.instance.PlayAnimShowBarTien();
			SingletonMono<GameManager>.instance.loaidangdanh = (int)Loai.Bau;
			if (SingletonMono<GameManager>.instance.curChoice == null || SingletonMono<GameManager>.instance.curChoice.GetInstanceID () != gameObject.GetInstanceID ()) {
				// The one shared cover is destroyed before a new one is made, so at most one tile
				// shows it.
				if (SingletonMono<GameManager>.instance.curCover != null) {
					Destroy (SingletonMono<GameManager>.instance.curCover);
				}
				// The prefab is loaded from Resources each time this branch runs, so it must exist
				// at Resources/Prefabs/cover.
				GameObject cover = (GameObject)Resources.Load ("Prefabs/cover", typeof(GameObject));
				SingletonMono<GameManager>.instance.curCover = (GameObject)Instantiate (cover, Vector3.zero, Quaternion.identity);
				// Setting parent keeps the world transform. The local scale and position are
				// therefore set after reparenting, placing the cover at (0, -2, 0) relative to
				// this tile.
				SingletonMono<GameManager>.instance.curCover.transform.parent = transform;
				SingletonMono<GameManager>.instance.curCover.name = "cover";
				SingletonMono<GameManager>.instance.curCover.transform.localScale = Vector3.one;
				SingletonMono<GameManager>.instance.curCover.transform.localPosition = new Vector3 (0, -2, 0);
				SingletonMono<GameManager>.instance.curChoice = gameObject;
				// A denomination of 0 means none has been picked yet, so switching tiles adds
				// nothing.
				if (SingletonMono<GameManager>.instance.menhGiaDangDanh>0) {
					SingletonMono<GameManager>.instance.tongtien+=SingletonMono<GameManager>.instance.menhGiaDangDanh;
					SingletonMono<GameManager>.instance.AddMoneyCard ();
				}
			}
		}
	}
	/// <summary>
	/// Same as Bau, but records Loai.Cua and places the cover on this tile.
	/// </summary>
	public void Cua(){
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc) {
			SingletonMono<GameManager>.instance.PlayAnimShowBarTien();
			SingletonMono<GameManager>.instance.loaidangdanh = (int)Loai.Cua;
			if (SingletonMono<GameManager>.instance.curChoice == null || SingletonMono<GameManager>.instance.curChoice.GetInstanceID () != gameObject.GetInstanceID ()) {
				if (SingletonMono<GameManager>.instance.curCover != null) {
					Destroy (SingletonMono<GameManager>.instance.curCover);
				}
				GameObject cover = (GameObject)Resources.Load ("Prefabs/cover", typeof(GameObject));
				SingletonMono<GameManager>.instance.curCover = (GameObject)Instantiate (cover, Vector3.zero, Quaternion.identity);
				SingletonMono<GameManager>.instance.curCover.transform.parent = transform;
				SingletonMono<GameManager>.instance.curCover.name = "cover";
				SingletonMono<GameManager>.instance.curCover.transform.localScale = Vector3.one;
				SingletonMono<GameManager>.instance.curCover.transform.localPosition = new Vector3 (0, -2, 0);
				SingletonMono<GameManager>.instance.curChoice = gameObject;
				if (SingletonMono<GameManager>.instance.menhGiaDangDanh>0) {
					SingletonMono<GameManager>.instance.tongtien+=SingletonMono<GameManager>.instance.menhGiaDangDanh;
					SingletonMono<GameManager>.instance.AddMoneyCard ();
				}
			}
		}
	}
	/// <summary>
	/// Same as Bau, but records Loai.Tom and places the cover on this tile.
	/// </summary>
	public void Tom(){
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc) {
			SingletonMono<GameManager>.instance.PlayAnimShowBarTien();
			SingletonMono<GameManager>.instance.loaidangdanh = (int)Loai.Tom;
			if (SingletonMono<GameManager>.instance.curChoice == null || SingletonMono<GameManager>.instance.curChoice.GetInstanceID () != gameObject.GetInstanceID ()) {
				if (SingletonMono<GameManager>.instance.curCover != null) {
					Destroy (SingletonMono<GameManager>.instance.curCover);
				}
				GameObject cover = (GameObject)Resources.Load ("Prefabs/cover", typeof(GameObject));
				SingletonMono<GameManager>.instance.curCover = (GameObject)Instantiate (cover, Vector3.zero, Quaternion.identity);
				SingletonMono<GameManager>.instance.curCover.transform.parent = transform;
				SingletonMono<GameManager>.instance.curCover.name = "cover";
				SingletonMono<GameManager>.instance.curCover.transform.localScale = Vector3.one;
				SingletonMono<GameManager>.instance.curCover.transform.localPosition = new Vector3 (0, -2, 0);
				SingletonMono<GameManager>.instance.curChoice = gameObject;
				if (SingletonMono<GameManager>.instance.menhGiaDangDanh>0) {
					SingletonMono<GameManager>.instance.tongtien+=SingletonMono<GameManager>.instance.menhGiaDangDanh;
					SingletonMono<GameManager>.instance.AddMoneyCard ();
				}
			}
		}
	}
	/// <summary>
	/// Same as Bau, but records Loai.Ca and places the cover on this tile.
	/// </summary>
	public void Ca(){
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc) {
			SingletonMono<GameManager>.instance.PlayAnimShowBarTien();
			SingletonMono<GameManager>.instance.loaidangdanh = (int)Loai.Ca;
			if (SingletonMono<GameManager>.instance.curChoice == null || SingletonMono<GameManager>.instance.curChoice.GetInstanceID () != gameObject.GetInstanceID ()) {
				if (SingletonMono<GameManager>.instance.curCover != null) {
					Destroy (SingletonMono<GameManager>.instance.curCover);
				}
				GameObject cover = (GameObject)Resources.Load ("Prefabs/cover", typeof(GameObject));
				SingletonMono<GameManager>.instance.curCover = (GameObject)Instantiate (cover, Vector3.zero, Quaternion.identity);
				SingletonMono<GameManager>.instance.curCover.transform.parent = transform;
				SingletonMono<GameManager>.instance.curCover.name = "cover";
				SingletonMono<GameManager>.instance.curCover.transform.localScale = Vector3.one;
				SingletonMono<GameManager>.instance.curCover.transform.localPosition = new Vector3 (0, -2, 0);
				SingletonMono<GameManager>.instance.curChoice = gameObject;
				if (SingletonMono<GameManager>.instance.menhGiaDangDanh>0) {
					SingletonMono<GameManager>.instance.tongtien+=SingletonMono<GameManager>.instance.menhGiaDangDanh;
					SingletonMono<GameManager>.instance.AddMoneyCard ();
				}
			}
		}
	}
	/// <summary>
	/// Same as Bau, but records Loai.Ga and places the cover on this tile.
	/// </summary>
	public void Ga(){
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc) {
			SingletonMono<GameManager>.instance.PlayAnimShowBarTien();
			SingletonMono<GameManager>.instance.loaidangdanh = (int)Loai.Ga;
			if (SingletonMono<GameManager>.instance.curChoice == null || SingletonMono<GameManager>.instance.curChoice.GetInstanceID () != gameObject.GetInstanceID ()) {
				if (SingletonMono<GameManager>.instance.curCover != null) {
					Destroy (SingletonMono<GameManager>.instance.curCover);
				}
				GameObject cover = (GameObject)Resources.Load ("Prefabs/cover", typeof(GameObject));
				SingletonMono<GameManager>.instance.curCover = (GameObject)Instantiate (cover, Vector3.zero, Quaternion.identity);
				SingletonMono<GameManager>.instance.curCover.transform.parent = transform;
				SingletonMono<GameManager>.instance.curCover.name = "cover";
				SingletonMono<GameManager>.instance.curCover.transform.localScale = Vector3.one;
				SingletonMono<GameManager>.instance.curCover.transform.localPosition = new Vector3 (0, -2, 0);
				SingletonMono<GameManager>.instance.curChoice = gameObject;
				if (SingletonMono<GameManager>.instance.menhGiaDangDanh>0) {
					SingletonMono<GameManager>.instance.tongtien+=SingletonMono<GameManager>.instance.menhGiaDangDanh;
					SingletonMono<GameManager>.instance.AddMoneyCard ();
				}
			}
		}
	}
	/// <summary>
	/// Same as Bau, but records Loai.Nai and places the cover on this tile.
	/// </summary>
	public void Nai(){
		if (!disableButton&&!SingletonMono<GameManager>.instance.chuaxoc) {
			SingletonMono<GameManager>.instance.PlayAnimShowBarTien();
			SingletonMono<GameManager>.instance.loaidangdanh = (int)Loai.Nai;
			if (SingletonMono<GameManager>.instance.curChoice == null || SingletonMono<GameManager>.instance.curChoice.GetInstanceID () != gameObject.GetInstanceID ()) {
				if (SingletonMono<GameManager>.instance.curCover != null) {
					Destroy (SingletonMono<GameManager>.instance.curCover);
				}
				GameObject cover = (GameObject)Resources.Load ("Prefabs/cover", typeof(GameObject));
				SingletonMono<GameManager>.instance.curCover = (GameObject)Instantiate (cover, Vector3.zero, Quaternion.identity);
				SingletonMono<GameManager>.instance.curCover.transform.parent = transform;
				SingletonMono<GameManager>.instance.curCover.name = "cover";
				SingletonMono<GameManager>.instance.curCover.transform.localScale = Vector3.one;
				SingletonMono<GameManager>.instance.curCover.transform.localPosition = new Vector3 (0, -2, 0);
				SingletonMono<GameManager>.instance.curChoice = gameObject;
				if (SingletonMono<GameManager>.instance.menhGiaDangDanh>0) {
					SingletonMono<GameManager>.instance.tongtien+=SingletonMono<GameManager>.instance.menhGiaDangDanh;
					SingletonMono<GameManager>.instance.AddMoneyCard ();
				}
			}
		}
	}

	/// <summary>
	/// Keeps a denomination button's look in sync with the shared menhGiaDangDanh. Every 0.01
	/// seconds it shows pressedSprite when the value equals this button's amount, and
	/// disabledSprite otherwise. Each denomination button runs its own loop, so only the button for
	/// the current amount appears pressed. The loop runs until Unity stops the coroutine, for
	/// example when the object is destroyed.
	/// </summary>
	IEnumerator CheckChangeButtonImage(int menhgia){
		if (!isCheck) {
			isCheck = true;
			while (true) {
				if (SingletonMono<GameManager>.instance.menhGiaDangDanh == menhgia) {
					transform.GetComponent<Image> ().sprite = transform.GetComponent<Button> ().spriteState.pressedSprite;
				} else {
					transform.GetComponent<Image> ().sprite = transform.GetComponent<Button> ().spriteState.disabledSprite;
				}
				yield return new WaitForSeconds (0.01f);
			}
		}
		// Reached only when isCheck was already set. The call then ends after one frame without
		// starting a second loop.
		yield return null;
	}
	/// <summary>
	/// Forwards to HomeManager.QuitGame.
	/// </summary>
	public void Quit(){
		SingletonMono<HomeManager> .instance.QuitGame();
	}
}
