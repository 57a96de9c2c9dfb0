/*
 * Shows which maps the player has unlocked and how many stars each has earned, using saved
 * PlayerPrefs values, and starts the chosen map. Awake runs the refresh once, so the display does
 * not change after a save until the object is loaded again. LoadLevel records the map index before
 * it switches scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapCompany : MonoBehaviour
{
    public GameObject[] Levels;
    public Sprite LifeImg;
    private void Awake()
    {
        FakeUpdate();
    }
    
    private void FakeUpdate()
    {
        for (int i = 0; i < Levels.Length; i++)
        {
            // A missing "WinMap" key reads as 0, so the first level is unlocked at all times; with
            // WinMap 2, levels 0 to 2 are shown at full opacity and can be clicked.
            if (PlayerPrefs.GetInt("WinMap") >= i)
            {
                Levels[i].GetComponent<CanvasGroup>().alpha = 1;
                Levels[i].GetComponent<CanvasGroup>().blocksRaycasts = true;

                // With "StarMap_1" at 2, the children Life1 and Life2 get LifeImg and Life3 keeps
                // its sprite.
                for (int j = 1; j <= 3; j++)
                {
                    if (PlayerPrefs.GetInt("StarMap_" + i) >= j)
                    {
                        Levels[i].transform.Find("Life" + j).gameObject.GetComponent<Image>().sprite = LifeImg;
                    }
                }
            }

            else
            {
                Levels[i].GetComponent<CanvasGroup>().alpha = 0.4f;
                Levels[i].GetComponent<CanvasGroup>().blocksRaycasts = false;
            }
        }
    }

    private void Select(int CountLoad, int CountMap)
    {
        // Saved before the load so that the scene being opened can read which map was picked.
        PlayerPrefs.SetInt("CurrentMap", CountMap);
        SceneManager.LoadScene("Cmp" + CountLoad);
    }

    public void LoadLevel(int IDMap)
    {
        Select(IDMap, IDMap);
    }
}
