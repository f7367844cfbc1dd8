/*
 * Persistent game flow controller. On start it loads the encrypted JSON save through ES2 into
 * UserData, or sends a player with no save to the opening scene. While Main is loaded it shows
 * timed tutorial hints, counts play time in whole seconds and removes the skybox once LOSTSAN is
 * above zero. CapturedByServant is the handler KillCamControll calls after a capture: it applies
 * the Statue, damage and SAN rules, then either respawns the player at RestartPos after a blackout
 * or wipes the save and runs the game-over film. BadEndEventControll and GoodEndEventControl drive
 * the two endings, and PlayTimeString formats the saved seconds for display.
 */
using UnityEngine;
using LitJson;
using UnityStandardAssets.Characters.FirstPerson;

public class GameController : Singleton<GameController> {
	/// <summary>
	/// Hides the base Instance with a cast to GameController, reading and writing the same
	/// mInstance field.
	/// </summary>
	public static new GameController Instance {
		get{ return (GameController)Singleton<GameController>.mInstance; }
		set{ Singleton<GameController>.mInstance = value; }
	}

	public const string USER_SAVE_DATA = "SaveData";
	public const string USER_SAVE_PASS = "YOUR_SAVE_PASSWORD";

	public AudioClip ACKilled;

	public UserData User;

	/// <summary>
	/// Tutorial stage: 1 and 2 wait for the timed hints in Update, 3 waits for the first respawn in
	/// CapturedByServant, and 0 means no more hints; a loaded save starts at 0.
	/// </summary>
	public int IamFirst = 1;

	/// <summary>
	/// Set by GoodEndEventControl to 1, 2 or 3 before the ending scene loads.
	/// </summary>
	public int EndingNo;

	public AudioClip ClipBadEnd;

	/// <summary>
	/// Set once the skybox has been destroyed, so Update and the respawn step each destroy it only
	/// once.
	/// </summary>
	public bool DeleteSkybox;

	void Start () {
		// Kept across scene loads: Main needs this controller and the UserData beside it.
		DontDestroyOnLoad (this.gameObject);
		// With a save present: load it, count this load, save at once, apply the stored volume (0
		// to 100, scaled to 0 to 1) and go straight to Main; with no save the opening scene plays
		// first.
		if(ES2.Exists(USER_SAVE_DATA)){
			UserData.Instance.SaveData = JsonMapper.ToObject<StoredUser> (ES2.Load<string>(USER_SAVE_DATA + "?encrypt=true&password=" + USER_SAVE_PASS));
			// Loaded tells OnLevelWasLoaded to move the player to RestartPos once Main is up.
			UserData.Instance.Loaded = true;

			IamFirst = 0;
			UserData.Instance.SaveData.LoadCnt++;
			UserData.Instance.Save ();

			AudioListener.volume = UserData.Instance.SaveData.SoundVolume / 100f;

			Application.LoadLevel ("Main");

		}else{
			Application.LoadLevel ("opening");
		}
	}

	void Update(){
		// MessageTime counts time spent in Main; the movement hint shows after 3 seconds and the
		// menu hint after 10, and each hint advances the stage so it plays only once.
		if(IamFirst > 0 && IamFirst <= 2){
			if(Application.loadedLevelName == "Main"){
				MessageTime += Time.deltaTime;
				if(MessageTime > 3f && IamFirst == 1){
					IamFirst = 2;
					FindObjectOfType<MessagePanel> ().SendMessage ("PlayMessage",Application.systemLanguage == SystemLanguage.Japanese ? "WASDキーで移動、マウスで視点移動" : "Move to press WASD Key, Look to move mouse.");
				}
				if(MessageTime > 10f && IamFirst == 2){
					IamFirst = 3;
					FindObjectOfType<MessagePanel> ().SendMessage ("PlayMessage",Application.systemLanguage == SystemLanguage.Japanese ? "Space/Escキーでメニューを開く" : "Press Space/Esc Key to Open Menu.");
				}
			}

		}
		if(Application.loadedLevelName == "Main"){
			PlayTimer += Time.deltaTime;
			// Whole seconds are added and the remainder kept: frames of 0.7 and 0.5 seconds give
			// PlayTimer 1.2, so PlayTime gains 1 and 0.2 carries over.
			if(PlayTimer >= 1f){
				PlayTimer -= 1f;
				UserData.Instance.SaveData.PlayTime += 1;
			}

			if (!DeleteSkybox && UserData.Instance.SaveData.LOSTSAN > 0){
				DeleteSkybox = true;
				Destroy (FindObjectOfType<Skybox> ());
			}
		}
	}

	void OnLevelWasLoaded(int level){
		if(Application.loadedLevelName == "Main" && UserData.Instance.Loaded){
			// Only for a loaded save, which starts at the saved restart point rather than where
			// the scene places the player.
			FindObjectOfType<FirstPersonController> ().transform.position = FindObjectOfType<RestartPos> ().transform.position;
			FindObjectOfType<FirstPersonController> ().transform.rotation = FindObjectOfType<RestartPos> ().transform.rotation;
		}
	}


	private float MessageTime = 0f;
	private float PlayTimer = 0f;

	/// <summary>
	/// Defaults of 1 and 1 mark a plain capture, which is counted in CapturedCnt; a held Statue
	/// absorbs such a capture in place of damage and SAN and is used up, while any other amounts
	/// always apply Damaged and GainSAN.
	/// </summary>
	public void CapturedByServant(int dmg = 1, int san = 1){

		if(dmg == 1 && san == 1 && UserData.Instance.SaveData.Items.Contains ("Statue")){
			UserData.Instance.SaveData.CapturedCnt += 1;
			UserData.Instance.RemoveItem ("Statue");
		}else{
			if(dmg == 1 && san == 1){
				UserData.Instance.SaveData.CapturedCnt += 1;
			}

			User.Damaged (dmg);
			User.GainSAN (san);
		}

		// Closes the menu, clears the zombies, blacks out the screen and plays the capture sound
		// before choosing between respawn and game over.
		if(FindObjectOfType<MenuPanel>() != null){
			FindObjectOfType<MenuPanel>().gameObject.SetActive (false);
		}

		FindObjectOfType<ZombieLayer>().SendMessage("ClearZombies");
        FindObjectOfType<BlackoutFilm>().SendMessage("SetVisible", true);
		AudioSource.PlayClipAtPoint (ACKilled, FindObjectOfType<CharacterController>().transform.position);

		// Survived: any Box is lost. After 3 seconds the player is put back at RestartPos, the
		// kill-camera and kill flags are cleared so the next capture can fire, and movement is
		// enabled again.
		if(UserData.Instance.SaveData.HP > 0){
			if(UserData.Instance.AlreadyHasItem("Box")){
				UserData.Instance.RemoveItem ("Box");
			}

			AsyncManager.AddDelayedAction (3f, () => {
				FindObjectOfType<FirstPersonController>().transform.position = FindObjectOfType<RestartPos>().transform.position;
				FindObjectOfType<FirstPersonController>().transform.rotation = FindObjectOfType<RestartPos>().transform.rotation;
				FindObjectOfType<BlackoutFilm>().SendMessage("SetVisible", false);
				FindObjectOfType<KillingCameraWork>().StartingKillCam = FindObjectOfType<KillCamControll>().KilledFlg = false;
				FindObjectOfType<FirstPersonController>().enabled = FindObjectOfType<CharacterController>().enabled = true;
				if(!DeleteSkybox){
					DeleteSkybox = true;
					Destroy (FindObjectOfType<Skybox> ());
				}
				// The third tutorial hint plays 3 seconds after the first respawn, and then hints
				// end.
				if(IamFirst == 3){
					IamFirst = 0;
					AsyncManager.AddDelayedAction (3f,()=> {
						FindObjectOfType<MessagePanel> ().SendMessage ("PlayMessage",Application.systemLanguage == SystemLanguage.Japanese ? "\"ヤツら\"に出会ったら…\n・近づくな　・身を隠せ　・物音を立てるな" : "If you encounter \"them\",\n* Don't approach. * Do hide. * Be silent.");
					});
				}
			});

		}else{
			// Out of HP: the save is deleted and replaced in memory by a fresh StoredUser; after
			// the 15-second game-over film this persistent controller is destroyed and the loading
			// scene is loaded.
			UserData.Instance.DeleteSave ();
			UserData.Instance.SaveData = new StoredUser ();

            FindObjectOfType<GameOverFilm>().OpenGameOver();
			AsyncManager.AddDelayedAction (15f, () => {
				Destroy (this.gameObject);
				Application.LoadLevel ("loading");
			});
		}
	}

	/// <summary>
	/// Bad-ending cutscene timed from the call: blackout and frozen controls at 0 s; camera moved
	/// and turned toward BadEndLookAt2 over 5 s at 0.5 s; sound and first tentacle at 4.5 s; a
	/// 12-second turn toward BadEndLookAt3 and the bad-end film at 6.5 s; second tentacle at 9.5 s.
	/// </summary>
	public void BadEndEventControll(Transform CameraPos){
		FindObjectOfType<ZombieLayer>().gameObject.RemoveAllChildren ();

		FindObjectOfType<BlackoutFilm>().SetVisible(true);
		if(FindObjectOfType<MenuPanel>() != null){
			FindObjectOfType<MenuPanel>().gameObject.SetActive(false);
		}
		FindObjectOfType<FirstPersonController>().enabled = FindObjectOfType<CharacterController>().enabled = false;
		AsyncManager.AddDelayedAction (0.5f, () => {
			Camera.main.transform.position = CameraPos.transform.position;
			Camera.main.transform.LookAt(FindObjectOfType<BadEndLookAt1>().transform);
			FindObjectOfType<BlackoutFilm>().SetVisible(false);

			iTween.LookTo(Camera.main.gameObject,FindObjectOfType<BadEndLookAt2>().transform.position,5f);
			AsyncManager.AddDelayedAction (4f, () => {
				AudioSource.PlayClipAtPoint (ACKilled, Camera.main.transform.position);
				FindObjectOfType<BadEndTentacle>().GoAction();
				AsyncManager.AddDelayedAction (2f, () => {
					iTween.LookTo(Camera.main.gameObject,FindObjectOfType<BadEndLookAt3>().transform.position,12f);
					FindObjectOfType<GameOverFilm>().OpenBadEndGameOver();
					AsyncManager.AddDelayedAction (3f, () => {
						FindObjectOfType<BadEndTentacle2>().GoAction();
					});

				});
			});
		});

	}

	public void GoodEndEventControl(){
		// Holding RedWater or Worm clears LOSTSAN. After that, LOSTSAN above 0 gives ending 1, no
		// Box gives 2, and holding a Box gives 3.
		if(UserData.Instance.AlreadyHasItem ("RedWater") || UserData.Instance.AlreadyHasItem ("Worm")){
			UserData.Instance.SaveData.LOSTSAN = 0;
		}

		if(UserData.Instance.SaveData.LOSTSAN > 0){
			EndingNo = 1;
		}else if(!UserData.Instance.AlreadyHasItem ("Box")){
			EndingNo = 2;
		}else{
			EndingNo = 3;
		}

		Application.LoadLevel ("ending");
	}

	/// <summary>
	/// Splits saved seconds into hours, minutes and seconds: 3725 gives 1 h with 125 left, then 2
	/// min and 5 s, so "01:02:05"; hours above 99 print in full.
	/// </summary>
	public string PlayTimeString(){
		double delta = UserData.Instance.SaveData.PlayTime;

		double hour = Mathf.Floor ((float)delta / 3600);
		delta -= hour * 3600;
		double minute = Mathf.Floor ((float)delta / 60);
		delta -= minute * 60;
		double second = delta;
		return string.Format("{0}:{1}:{2}",hour.ToString("00"),minute.ToString("00"),second.ToString("00"));
	}
}
