/*
 * Drives the player through a side-scrolling level. It picks the player mesh from the saved team,
 * places the player and the camera at a saved checkpoint or at the origin, then moves both to the
 * right each frame once GameStart is set, adding a jump impulse on a click while grounded.
 * Collisions keep the airborne flags current, and water sends the player back to the spawn point.
 * Trigger zones save checkpoints, and the end zone awards stars and coins from the lives left in
 * PlayerPrefs. Map2Stats reads and sets the public static flags, and reads Star and the coin
 * fields to show the last reward.
 */
using UnityEngine;

public class Map2Engine : MonoBehaviour
{
    /// <summary>
    /// RequestWM appends the player id and two score parameters to this base query.
    /// </summary>
    private readonly string URL = "https://winmap-server.example/winmap.php?id=";

    private GameObject
        PlayerID,
        ModelID,
        CameraID;

    /// <summary>
    /// These are static, so every instance shares one value and the values outlive scene reloads
    /// until something assigns them again.
    /// </summary>
    public static int
        JumpSpeed = 8,
        MoveSpeed = 5,
        SpeedBall = 3;

    /// <summary>
    /// InJump follows platform contact. YesJump marks a jump that is waiting for its cube flip
    /// animation. Start resets GameStart, Finish and FinishRepeat because statics survive scene
    /// loads, but it leaves InJump and YesJump as they are.
    /// </summary>
    public static bool
        InJump = false,
        GameStart = false,
        Finish = false,
        FinishRepeat = false,
        YesJump = false;

    private Rigidbody2D
        PhysicsPlayer;

    public Transform
        SpawnPoint;

    public MeshFilter Player;
    public Mesh
        QCube,
        QBall;
    [HideInInspector]
    public int Star, WinCoin1, WinCoin2;

    #region Skin
    
    private void Start()
    {

        // UserTeam 1 selects the cube and 2 selects the ball. Any other value keeps the mesh set
        // in the inspector.
        if (PlayerPrefs.GetInt("UserTeam") == 1)
        {
            Player.mesh = QCube;
        }
        if (PlayerPrefs.GetInt("UserTeam") == 2)
        {
            Player.mesh = QBall;
        }
        PhysicsPlayer = GetComponent<Rigidbody2D>();
        CameraID = GameObject.FindWithTag("MainCamera");
        PlayerID = GameObject.FindWithTag("Player");
        ModelID = GameObject.FindWithTag("Model");
        GameStart = false;
        Finish = false;
        FinishRepeat = false;
        // A saved x of 0 counts as no checkpoint. Otherwise the player and the camera go to the
        // saved x, with y and z fixed at -40 and 26.
        if (PlayerPrefs.GetFloat("Map2DynamiCP.x") == 0)
        {
            SpawnFirst();
        }
        else
        {
            PlayerID.transform.position = new Vector3(PlayerPrefs.GetFloat("Map2DynamiCP.x"), -40f, 26f);
            CameraID.transform.position = new Vector3(PlayerPrefs.GetFloat("Map2DynamiCP.x"), -40f, 26f);
        }
        
    }

    private void FixedUpdate()
    {
        if (PlayerPrefs.GetInt("UserTeam") == 2)
        {
            if (GameStart == true && InJump == false)
            {
                // The ball turns clockwise by SpeedBall degrees each physics step on the ground.
                // In the air it turns more slowly, 3 - 1.35 = 1.65 degrees.
                ModelID.transform.Rotate(new Vector3(0, 0, 1) * -(SpeedBall));
            }
            if (InJump == true && GameStart == true)
            {
                ModelID.transform.Rotate(new Vector3(0, 0, 1) * -(SpeedBall - 1.35f));
                
            }
        }
        if (PlayerPrefs.GetInt("UserTeam") == 1 && YesJump == true && GameStart == true)
        {
            // The integer overload of Random.Range excludes its upper bound, so rot is 0 to 3, and
            // each value picks one of the four flip clips.
            int rot = Random.Range(0, 4);
            if (rot == 0)
            {
                ModelID.GetComponent<Animation>().Play("CubeFlip");
            }
            if (rot == 1)
            {
                ModelID.GetComponent<Animation>().Play("CubeFlipL");
            }
            if (rot == 2)
            {
                ModelID.GetComponent<Animation>().Play("CubeFlipR");
            }
            if (rot == 3)
            {
                ModelID.GetComponent<Animation>().Play("CubeFlips");
            }
            // Clearing the flag here means each jump plays only one flip.
            YesJump = false;
        }
    }


    #endregion Skin

    private void Update()
    {
        // Puts the camera's x on the player while y and z stay at -40 and 26.
        if (CameraID.transform.position.x - PlayerID.transform.position.x > 0.05 || CameraID.transform.position.x - PlayerID.transform.position.x < 0.05)
        {
            CameraID.transform.position = new Vector3(PlayerID.transform.position.x, -40f, 26f);
        }
        if (GameStart == true)
        {
            Jump();
            
            // Moving the player and the camera by the same step keeps them in line. At MoveSpeed 5
            // and 60 fps, each frame moves about 0.083 units.
            PlayerID.transform.Translate(new Vector3(Time.deltaTime * MoveSpeed, 0f, 0f));
            CameraID.transform.Translate(new Vector3(Time.deltaTime * MoveSpeed, 0f, 0f));
        }
    }

    public void Jump()
    {
        // Fires only on the frame of the press, and only while InJump says the player is grounded.
        if (Input.GetMouseButtonDown(0) && InJump == false)
        {
            YesJump = true;
            PhysicsPlayer.AddForce(PlayerID.transform.up * JumpSpeed, ForceMode2D.Impulse);
        }
    }

    private void SpawnCP()
    {
        // The checkpoint takes this object's current x with a fixed y just above the ground line.
        SpawnPoint.transform.position = new Vector3(this.transform.position.x, -39.76132f, 26f);
    }
    private void SpawnFirst()
    {
        PlayerID.transform.position = new Vector3(0f, -40f, 26f);
        CameraID.transform.position = new Vector3(0f, -40f, 26f);
    }

    private void OnCollisionEnter2D(Collision2D collis)
    {
        if (collis.gameObject.tag == "Platform")
        {
            InJump = false;
            YesJump = false;
        }

        if (collis.gameObject.tag == "Water")
        {
            // Records the death through Data and counts it under SnowAD, then moves the player and
            // the camera to the last spawn point.
            Data.DeadPlayerMap2(1, 1);
            PlayerPrefs.SetInt("SnowAD", PlayerPrefs.GetInt("SnowAD") + 1);
            PlayerID.transform.position = SpawnPoint.transform.position;
            CameraID.transform.position = SpawnPoint.transform.position;
            // With Map2Life at 0, the run starts again from the level origin instead.
            if (PlayerPrefs.GetInt("Map2Life") == 0)
            { 
                SpawnFirst();
            }
        }
    }

    private void OnCollisionExit2D(Collision2D collis)
    {
        if (collis.gameObject.tag == "Platform")
        {
            // Leaving a platform marks the player airborne, which blocks Jump until the next
            // platform contact.
            InJump = true;
        }
    }

    public void RequestWM(int Metr1, int Star2)
    {
        int IDPlayer = PlayerPrefs.GetInt("IDPlayer");
        // Sends only when a saved player id is above zero. The request runs as a coroutine, and
        // its response is not read.
        if (IDPlayer > 0)
        {
            WWW require = new WWW(URL + IDPlayer + "&u_score1=" + Metr1 + "&u_score2=" + Star2);
            StartCoroutine(require);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "CP2")
        {
            SpawnCP();
            Data.SavePosition("CP2", SpawnPoint.position.x);
        }
        if (other.tag == "TheEndMap2")
        {
            // Resets the spawn point to the origin and saves it, so the next load starts from the
            // beginning.
            SpawnPoint.transform.position = new Vector3(0f, -40f, 26f);
            Data.SavePosition("CP2", SpawnPoint.position.x);
            // Lives map to stars: 4 lives give 3 stars, 2 or 3 give 2, and 1 gives 1. A reward is
            // paid only when the new count beats the saved StarMap. For example, 4 lives with 2
            // stars saved give 15 Coin1 and 1 Coin2, and with 0 or 1 saved they give 30 and 1.
            // Otherwise FinishRepeat is set. The score request goes out in every case.
            if (PlayerPrefs.GetInt("Map2Life") == 4)
            {
                if (PlayerPrefs.GetInt("StarMap_" + PlayerPrefs.GetInt("CurrentMap")) == 2)
                {
                    Reward(3, 15, 1);                    
                }
                else if (PlayerPrefs.GetInt("StarMap_" + PlayerPrefs.GetInt("CurrentMap")) <= 1)
                {
                    Reward(3, 30, 1);                    
                }
                else
                {
                    FinishRepeat = true;
                }
                RequestWM(0, 3);
            }                    
            if (PlayerPrefs.GetInt("Map2Life") == 2 || PlayerPrefs.GetInt("Map2Life") == 3)
            {
                if (PlayerPrefs.GetInt("StarMap_" + PlayerPrefs.GetInt("CurrentMap")) <= 1)
                {
                    Reward(2, 15, 0);
                }
                else
                {
                    FinishRepeat = true;
                }
                RequestWM(0, 2);
            }
            if (PlayerPrefs.GetInt("Map2Life") == 1)
            {
                if (PlayerPrefs.GetInt("StarMap_" + PlayerPrefs.GetInt("CurrentMap")) == 0)
                {
                    Reward(1, 0, 0);                    
                }
                else
                {
                    FinishRepeat = true;
                }
                RequestWM(0, 1);
            }

            // Unlocks the next map only when this map is the highest one unlocked.
            if (PlayerPrefs.GetInt("WinMap") == PlayerPrefs.GetInt("CurrentMap"))
            {
                PlayerPrefs.SetInt("WinMap", PlayerPrefs.GetInt("CurrentMap") + 1);
                Debug.Log("A_1");
            }
            else
            {
                Debug.Log("A_2");
            }
            GameStart = false;
            Finish = true;
            // Refills the lives for the next run.
            PlayerPrefs.SetInt("Map2Life", 4);
            
        }
    }
    /// <summary>
    /// Stores the reward for Map2Stats to show, credits the coins through Data and overwrites this
    /// map's saved star count.
    /// </summary>
    private void Reward(int TStar, int TCoin1, int TCoin2)
    {
        Star = TStar;
        WinCoin1 = TCoin1;
        WinCoin2 = TCoin2;
        Data.AddCoin("Coin1", WinCoin1);
        Data.AddCoin("Coin2", WinCoin2);
        PlayerPrefs.SetInt("StarMap_" + PlayerPrefs.GetInt("CurrentMap"), Star);
    }
}
