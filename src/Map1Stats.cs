/*
 * Switches the map's overlay panels from the static Map1Engine flags and keeps lives, coins and
 * play time in PlayerPrefs. Each frame Update shows the tap-to-play prompt while idle, the wait
 * message while WaitNextUpdate is set, or hides both during play and redraws lives via
 * LifeForMap1. A repeating call counts seconds into Sec and Min.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Map1Stats : MonoBehaviour {
	public GameObject[] Lifes;
	public GameObject[] LifesDouble;
	public GameObject TabToPlay;
	public GameObject LeftPanel;
	public GameObject WaitNextUpdate;
	public GameObject LifeX1;
	public GameObject LifeX2;
	public Sprite LifeOn;
	public Sprite LifeOff;
	public Text Coin1;
	public Text Coin2;
	public Text TEndUp;
	public Text TEndDown;
	public ADShowGame AD;


	void Start() {
		// Found by name, so this string must match the Time method; runs after one second, then
		// every second.
		InvokeRepeating("Time", 1, 1);
	}	
	
	public void PlayMap1() {
		// A tap while waiting is ignored.
		if (!Map1Engine.WaitNextUpdate) {
			Map1Engine.GameStart = true;
		}
	}
	public void GoMenu() {
		SceneManager.LoadScene("MMenu");
		AD.ADBanners?.Destroy();
	}
		
	void LifeForMap1(){
		if (PlayerPrefs.GetString("LifeX2") != "Yes") {
			LifeX1.SetActive(true);
			LifeX2.SetActive(false);
			// Empty lives stop the game and refill: 6 with both purchase flags at 1, 5 with only
			// "+1 Life", else 4.
			if (PlayerPrefs.GetInt("Map1Life") <= 0) {
				Map1Engine.GameStart = false;
				if (PlayerPrefs.GetInt("+1 Life") == 1 && PlayerPrefs.GetInt("+2 Life") == 1) {
					PlayerPrefs.SetInt("Map1Life", 6);
				} else if (PlayerPrefs.GetInt("+1 Life") == 1) {
					PlayerPrefs.SetInt("Map1Life", 5);
				} else {
					PlayerPrefs.SetInt("Map1Life", 4);
				}
			}
			for (int i = 0; i < 6; i++) {
				// With Map1Life 3, icons 0 to 2 get LifeOn and 3 to 5 LifeOff.
				if (PlayerPrefs.GetInt("Map1Life") >= i + 1) {
					Lifes[i].gameObject.GetComponent<Image>().sprite = LifeOn;
				}	
				else {
					Lifes[i].gameObject.GetComponent<Image>().sprite = LifeOff;
				}
			}
		}

		if (PlayerPrefs.GetString("LifeX2") == "Yes") {
			LifeX1.SetActive(false);
			LifeX2.SetActive(true);
			if (PlayerPrefs.GetInt("Map1Life") <= 0) {
				Map1Engine.GameStart = false;
				PlayerPrefs.SetInt("Map1Life", 12);
			}
			for (int i = 0; i < 12; i++) {
				if (PlayerPrefs.GetInt("Map1Life") >= i + 1) {
					LifesDouble[i].gameObject.GetComponent<Image>().sprite = LifeOn;
				}	
				else {
					LifesDouble[i].gameObject.GetComponent<Image>().sprite = LifeOff;
				}
			}
		}
	}

	void Time () {
		PlayerPrefs.SetInt("Sec", PlayerPrefs.GetInt("Sec") + 1);
		// Sec 59 plus one reaches 60, adding one to Min and resetting Sec to 0.
		if (PlayerPrefs.GetInt("Sec") >= 60) {
			PlayerPrefs.SetInt("Min", PlayerPrefs.GetInt("Min") + 1);
			PlayerPrefs.SetInt("Sec", 0);
		}
	}
	
	void Update () {
		
		if (!Map1Engine.GameStart && !Map1Engine.WaitNextUpdate) {
			TabToPlay.gameObject.SetActive(true);
			WaitNextUpdate.gameObject.SetActive(false);
			LeftPanel.gameObject.SetActive(true);
		} else if (Map1Engine.WaitNextUpdate)  {
			TEndUp.text = Language.TGameMain[0];
			TEndDown.text = Language.TGameMain[1];
			WaitNextUpdate.gameObject.SetActive(true);
			TabToPlay.gameObject.SetActive(false);
			LeftPanel.gameObject.SetActive(true);
		} else {
			TabToPlay.gameObject.SetActive(false);
			LeftPanel.gameObject.SetActive(false);
			LifeForMap1();
		}
		Coin1.text = "" + PlayerPrefs.GetInt("Coin1");
		Coin2.text = "" + PlayerPrefs.GetInt("Coin2");
	}
}
