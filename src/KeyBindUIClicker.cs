/*
 * Keeps the cursor locked and hidden while the menu is closed and free while it is open, changing
 * it only while the player's CharacterController is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyBindUIClicker : MonoBehaviour {

	public GameObject Menu;
	public Button BtnMenu,BtnClose;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Cursor.visible && !Menu.activeSelf){
			if(FindObjectOfType<CharacterController>().enabled){
				Cursor.lockState = CursorLockMode.Locked;
				Cursor.visible = false;
			}
		}else if(!Cursor.visible && Menu.activeSelf){
			if(FindObjectOfType<CharacterController>().enabled){
				Cursor.lockState = CursorLockMode.None;
				Cursor.visible = true;
			}
		}

		// Escape, Space or Tab invoke the close or menu button's onClick, so the key runs the same
		// handlers as a click.
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Tab)){
			if(Menu.activeSelf){
				BtnClose.onClick.Invoke();
			}else{
				BtnMenu.onClick.Invoke();
			}
		}
	}
}
