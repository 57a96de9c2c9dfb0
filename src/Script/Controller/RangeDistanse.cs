/*
 * Each physics step, shows the distance from the player to level markers. On map 1 it shows the
 * nearest GCP checkpoint ahead and the end; on map 2 it shows only the end. Start finds all
 * targets by tag once.
 */
using UnityEngine;
using UnityEngine.UI;

public class RangeDistanse : MonoBehaviour
{
    /// <summary>
    /// On map 1, the FindGameObjectsWithTag result replaces this array, so its length follows the
    /// number of tagged objects.
    /// </summary>
    private GameObject[] GlobalCP = new GameObject[4];

    private GameObject
        MainTarget,
        EndMap1, EndMap2;

    public bool
        Map1,
        Map2;

    public Text
        DistansGCP,
        DistansEnd;

    private void Start()
    {
        MainTarget = GameObject.FindWithTag("Player");

        if (Map1)
        {
            GlobalCP = GameObject.FindGameObjectsWithTag("GCP");
            EndMap1 = GameObject.FindGameObjectWithTag("TheEndMap1");
        }
        if (Map2)
        {
            EndMap2 = GameObject.FindGameObjectWithTag("TheEndMap2");
        }
    }
    public float Distance(GameObject AObject, GameObject BObject)
    {
        // Converting to Vector2 drops z, so the distance is measured in the x-y plane.
        return Vector2.Distance(AObject.transform.position, BObject.transform.position);
    }

    public void CheckDst()
    {
        float
            resGCP = 999,
            resEnd = 99999;

        if (Map1)
        {
            resEnd = Distance(MainTarget, EndMap1);

            // Only checkpoints more than one unit to the right of the player count, and the
            // nearest of them is kept.
            for (int i = 0; i < GlobalCP.Length; i++)

                if (GlobalCP[i].transform.position.x > MainTarget.transform.position.x + 1)
                    if (Distance(MainTarget, GlobalCP[i]) < resGCP)
                        resGCP = Distance(MainTarget, GlobalCP[i]);
            // The int cast truncates, so 12.9 shows as 12.
            DistansGCP.text = "" + (int)resGCP;
            DistansEnd.text = "" + (int)resEnd;
        }
        if (Map2)
        {
            resEnd = Distance(MainTarget, EndMap2);
            DistansEnd.text = "" + (int)resEnd;
        }
    }
    void FixedUpdate()
    {
        CheckDst();
    }
}
