/*
 * Play opens the level-select scene, and Escape opens an exit dialog whose Yes quits the app and
 * No closes it.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {

	public GameObject exitDialouge;
	private bool btnPress;

	void Awake() {
		Time.timeScale = 1;
	}

	void Start () {
		AudioListener.pause = false;
		GameManager.Instance.crossplatform_mobile = true;

		// Only on a first run, as GameManager reports, are the interstitial initialized and the
		// AudioSource volume set to full.
		if(GameManager.Instance.first_time) {
			TsAdsManager.InitializeAdmobInterstitial();

			GameObject.Find("AudioSource").GetComponent<AudioSource>().volume = 1.0f;
		}
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.Escape)) {
			BtnExit();
		}
	}

	public void BtnPlay() {
		if(btnPress == false) {
			Application.LoadLevel("1_Levels");
		}
	}

	public void BtnRateUs() {
		if(btnPress == false) {
			TsAdsManager.RateUs();
		}
	}
	
	/// <summary>
	/// While the dialog is open, btnPress blocks Play and RateUs until BtnNo clears it.
	/// </summary>
	void BtnExit() {
		exitDialouge.SetActive(true);
		btnPress = true;
	}
	
	public void BtnYes() {
		Application.Quit();
	}
	
	public void BtnNo() {
		btnPress = false;
		exitDialouge.SetActive(false);
	}
}
