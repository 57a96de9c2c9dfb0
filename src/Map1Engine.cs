/*
 * Drives the player on the first map: it moves the player and camera right at a fixed speed, jumps
 * on click while grounded, plays team-specific model motion, and handles death, checkpoints, coins
 * and the map's end. Shared static flags carry the jump state between the collision callbacks,
 * Update and FixedUpdate, and GameStart gates all movement. Respawn positions come from the
 * SpawnPoint transform, which checkpoint triggers move, and from checkpoint x values read from
 * PlayerPrefs. Every placement uses y -40 and z 26.
 */
using UnityEngine;

public class Map1Engine : MonoBehaviour {

	// Game
	// Move X
	static public int JumpSpeed = 8;
	static public int MoveSpeed = 5;
	static public int SpeedBall = 3;

	/// <summary>
	/// These flags are static, so their values survive scene reloads and other classes can see
	/// them. Start sets GameStart to false, and no method here sets it back to true.
	/// </summary>
	static public bool InJump = false;
	static public bool GameStart = true;
	static public bool WaitNextUpdate = false;
	static public bool YesJump = false;

	GameObject PlayerID;
	GameObject ModelID;
	GameObject CameraID;
	Rigidbody2D PhysicsPlayer;
	public Transform SpawnPoint;

	// Object settings
	public MeshFilter Player;
	public Mesh QCube;
	public Mesh QBall;

	void Start () {
		if (PlayerPrefs.GetInt("UserTeam") == 1)  {
			Player.mesh = QCube;
		}
		if (PlayerPrefs.GetInt("UserTeam") == 2)  {
			Player.mesh = QBall;
		}
		PhysicsPlayer = GetComponent<Rigidbody2D>();
		CameraID = GameObject.FindWithTag("MainCamera");
		PlayerID = GameObject.FindWithTag("Player");
		ModelID = GameObject.FindWithTag("Model");
		GameStart = false;	

		// A saved x of exactly 0 is treated as no checkpoint, so the player starts at the map
		// origin.
		if (PlayerPrefs.GetFloat("DynamiCP.x") == 0)  {
			SpawnFirst();
		}
		else {
			PlayerID.transform.position = new Vector3(PlayerPrefs.GetFloat("DynamiCP.x"), -40, 26);
			CameraID.transform.position = new Vector3(PlayerPrefs.GetFloat("DynamiCP.x"), -40, 26);
		}
	}
		

	void FixedUpdate ()
	{
		// Model rotate
		if (PlayerPrefs.GetInt("UserTeam") == 2){
			if (GameStart && !InJump) {     
				ModelID.transform.Rotate(new Vector3(0, 0, 1) * -SpeedBall);
			}
			if (InJump && GameStart) {     
				// In the air the ball spins more slowly: with SpeedBall at 3 it turns 1.3 degrees
				// per physics step instead of 3.
				ModelID.transform.Rotate(new Vector3(0, 0, 1) * -(SpeedBall - 1.7f));
			}
		}

		if (PlayerPrefs.GetInt("UserTeam") == 1) {
			if (YesJump && GameStart) {     
				// Random.Range with integer arguments excludes the upper bound, so rand runs from
				// 0 to 3 and any of the four flips can play. Clearing YesJump afterwards limits it
				// to one flip per jump.
				var rand = Random.Range(0, 4);
				if (rand == 0) {
					ModelID.GetComponent<Animation>().Play("CubeFlip");	
				}
				if (rand == 1) {
					ModelID.GetComponent<Animation>().Play("CubeFlipL");	
				}
				if (rand == 2) {
					ModelID.GetComponent<Animation>().Play("CubeFlipR");	
				}
				if (rand == 3) {
					ModelID.GetComponent<Animation>().Play("CubeFlips");	
				}
				YesJump = false;
			}
		}

	}



	void Update() {
		
		// Кривая камера
		if (CameraID.transform.position.x - PlayerID.transform.position.x > 0.05 || CameraID.transform.position.x - PlayerID.transform.position.x < 0.05)  {
			CameraID.transform.position = new Vector3(PlayerID.transform.position.x, -40, 26);
		}
		if (GameStart)  {
			Jump();
			// Player and camera move by the same amount, MoveSpeed times frame time. At 60 frames
			// per second that is about 0.083 units each frame.
			PlayerID.transform.Translate(new Vector3(Time.deltaTime * MoveSpeed, 0, 0));
			CameraID.transform.Translate(new Vector3(Time.deltaTime * MoveSpeed, 0, 0));
		}
	}

	void OnCollisionEnter2D (Collision2D collis) {
		if (collis.gameObject.tag == "Platform") {
			InJump = false;
			YesJump = false;
		}
		if (collis.gameObject.tag == "Water") {
			Data.DeadPlayer(1, 1);
			PlayerPrefs.SetInt("SnowAD", PlayerPrefs.GetInt("SnowAD") + 1);
			PlayerID.transform.position = SpawnPoint.transform.position;
			CameraID.transform.position = SpawnPoint.transform.position;
			// With no lives left on this map, the spawn point is replaced by the saved static
			// checkpoint, or by the map start if that x is 0.
			if (PlayerPrefs.GetInt("Map1Life") == 0 && PlayerPrefs.GetFloat("StaticCP.x") != 0) {
				PlayerID.transform.position = new Vector3(PlayerPrefs.GetFloat("StaticCP.x"), -40, 26);
				CameraID.transform.position = new Vector3(PlayerPrefs.GetFloat("StaticCP.x"), -40, 26);
			} else if (PlayerPrefs.GetInt("Map1Life") == 0) {
				SpawnFirst();
			}
		}

	}

	void OnCollisionExit2D(Collision2D collis) {
		if (collis.gameObject.tag == "Platform") {
			InJump = true;
		}
	}









	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Score") {
			Data.AddCoin("Coin1", 1);
		}
		if (other.tag == "CP") {
			// SpawnCP runs first, so the x that gets saved is the newly moved spawn point.
			SpawnCP();
			Data.SavePosition("CP", SpawnPoint.position.x);
		}
		if (other.tag == "GCP") {
			SpawnCP();
			Data.SavePosition("GlobalCP", SpawnPoint.position.x);
		}

		if (other.tag == "TheEndMap1") {
			GameStart = false;
			PlayerPrefs.SetString("PromoEnd", "Yes");
			SpawnCP();
			WaitNextUpdate = true;
		}
	}

	public void Jump() {
		if (Input.GetMouseButtonDown(0) && !InJump) {     
			YesJump = true;	
			PhysicsPlayer.AddForce(PlayerID.transform.up * JumpSpeed, ForceMode2D.Impulse);
		}		
	}
	void SpawnCP () {
		SpawnPoint.position = new Vector3(transform.position.x, -40, 26);
	}
	void SpawnFirst () {
		PlayerID.transform.position = new Vector3(0, -40, 26);
		CameraID.transform.position = new Vector3(0, -40, 26);
	}
}
