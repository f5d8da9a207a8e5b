/*
 * Runs a paged level-select screen. Saved progress decides which lock overlays are hidden and
 * which level starts highlighted. The arrow buttons slide the levels panel one 800-unit page at a
 * time, and Play saves the chosen level before loading gameplay asynchronously. Counter is the
 * page index (0 to 2) and must stay in step with the panel's x, since both arrow handlers move the
 * panel relative to its current position.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsScript : MonoBehaviour {

	public AsyncOperation bar;
	public GameObject[] levelActive;
	public GameObject[] locks;
	public GameObject levels, loadingMenu, filling, left, right;
	private bool btnPress, isOk;
	private int level_num;

	private int Counter;
	private bool btnLCheck, btnRCheck;

	/// <summary>
	/// Negative, so adding it moves the panel left to show the next page.
	/// </summary>
	private float pageWidth;

	void Start () {
		Time.timeScale = 1;
		AudioListener.pause = false;
		btnPress = false;
		level_num = 1;
		Counter = 0;
		pageWidth = -800;

		GameObject.Find("AudioSource").GetComponent<AudioSource>().volume = 1.0f;

		// A missing key reads as 0, so a first launch starts with one unlocked level and level 1
		// selected.
		if(PlayerPrefs.GetInt("Level") == 0) { 
			PlayerPrefs.SetInt("Level", 1); 
		}

		if(PlayerPrefs.GetInt("levelConditions") == 0)
			PlayerPrefs.SetInt("levelConditions", 1);

		// Level counts unlocked levels; e.g. 3 hides locks[0] to locks[2], so locks needs at least
		// that many entries.
		for(int i = 0; i < PlayerPrefs.GetInt("Level"); i++) {
			locks[i].SetActive(false);
		}

		// levelConditions is 1-based, hence the -1 when indexing levelActive.
		level_num = PlayerPrefs.GetInt("levelConditions");
		levelActive[level_num - 1].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);

		// Opens on the page holding the saved level: 1–4 page 0 (x 0), 5–8 page 1 (x -800), later
		// page 2 (x -1600); e.g. saved level 6 gives Counter 1.
		if(PlayerPrefs.GetInt("levelConditions") < 5) {
			Counter = 0;
			levels.GetComponent<RectTransform>().localPosition = new Vector3(0, levels.GetComponent<RectTransform>().localPosition.y, levels.GetComponent<RectTransform>().localPosition.z);
		} else if(PlayerPrefs.GetInt("levelConditions") >= 5 && PlayerPrefs.GetInt("levelConditions") < 9) {
			Counter = 1;

			levels.GetComponent<RectTransform>().localPosition = new Vector3(pageWidth, levels.GetComponent<RectTransform>().localPosition.y, levels.GetComponent<RectTransform>().localPosition.z);
			left.GetComponent<Button>().enabled = true;
			left.GetComponent<Image>().color = new Color(1, 1, 1, 1);
			right.GetComponent<Button>().enabled = true;
			right.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		} else {
			Counter = 2;

			levels.GetComponent<RectTransform>().localPosition = new Vector3(-1600, levels.GetComponent<RectTransform>().localPosition.y, levels.GetComponent<RectTransform>().localPosition.z);
			left.GetComponent<Button>().enabled = false;
			left.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
			right.GetComponent<Button>().enabled = true;
			right.GetComponent<Image>().color = new Color(1, 1, 1, 1);
		}
	}

	void Update() {
		Screen.orientation = ScreenOrientation.Landscape;

		if(Input.GetKey(KeyCode.Escape)) {
			BtnBack();
		}
	}

	public void BtnBack() {
		Application.LoadLevel("0_MainMenu");
	}

	public void BtnLeft() {
		// Adds pageWidth to move one page on; from page 1 at x -800 this gives x -1600 and Counter
		// 2, which disables left.
		if(Counter < 3 && btnLCheck == false) {
			Counter++;
			levels.GetComponent<RectTransform>().localPosition = new Vector3(levels.GetComponent<RectTransform>().localPosition.x + pageWidth, levels.GetComponent<RectTransform>().localPosition.y, levels.GetComponent<RectTransform>().localPosition.z);

			if(Counter == 2) {
				left.GetComponent<Button>().enabled = false;
				left.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				btnLCheck = true;
			}

			if(Counter > 0) {
				right.GetComponent<Button>().enabled = true;
				right.GetComponent<Image>().color = new Color(1, 1, 1, 1);
				btnRCheck = false;
			}

			Invoke("EnableButtons", 0.2f);
		}
	}

	public void BtnRight() {
		// Level buttons are disabled during the slide and turned back on by EnableButtons 0.2
		// seconds later.
		foreach(GameObject button in levelActive) {
			button.GetComponent<Button>().enabled = false;
		}

		if(Counter >= 0 && btnRCheck == false) {
			Counter--;
			// Subtracting the negative pageWidth moves the panel right by 800, toward page 0,
			// where right is disabled.
			levels.GetComponent<RectTransform>().localPosition = new Vector3(levels.GetComponent<RectTransform>().localPosition.x - pageWidth, levels.GetComponent<RectTransform>().localPosition.y, levels.GetComponent<RectTransform>().localPosition.z);

			if(Counter == 0) {
				right.GetComponent<Button>().enabled = false;
				right.GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
				btnRCheck = true;
			}

			if(Counter < 3) {
				left.GetComponent<Button>().enabled = true;
				left.GetComponent<Image>().color = new Color(1, 1, 1, 1);
				btnLCheck = false;
			}

			Invoke("EnableButtons", 0.2f);
		}
	}

	void EnableButtons() {
		foreach(GameObject button in levelActive) {
			button.GetComponent<Button>().enabled = true;
		}
	}

	public void btnLevel(int num) { 
		level_num = num;
		foreach(GameObject button in levelActive) {
			button.transform.localScale = new Vector3(1, 1, 1);
		}
		
		// num is 1-based; only the chosen level is drawn at 1.25 scale.
		levelActive[level_num - 1].transform.localScale = new Vector3(1.25f, 1.25f, 1.25f);
	}

	public void btnPlay() {
		// btnPress blocks repeat presses, and a level beyond the unlocked count is ignored.
		if(btnPress == false && level_num <= PlayerPrefs.GetInt("Level")) {
			btnPress = true;
			foreach(GameObject button in levelActive) {
				button.GetComponent<Button>().enabled = false;
			}
			// Start reads this back, so the screen reopens on the same level and page.
			PlayerPrefs.SetInt("levelConditions", level_num);
			loadingMenu.SetActive(true);

			Invoke ("callAd", 1.0f);
			Application.LoadLevelAsync("2_GamePlay");
		}
	}

	void callAd() {
		TsAdsManager.ShowAdmobInterstitial();
	}
}
