/*
 * Moves the player between five lanes in response to taps read from the GUIs component, and
 * handles what it collides with. Update calls Movment2 while canControll is set: a pending left or
 * right flag shifts the lane and is cleared when it moves the player or meets the edge, and
 * position and tilt ease toward the target each frame. Enemy hits cost a life, then further hits
 * are ignored for one second. Power-ups add score by level and life power-ups add a life, and game
 * over goes through GameManager.gOver.
 */
using UnityEngine;
using System.Collections;

public class MyPlayer : MonoBehaviour 
{
	/// <summary>
	/// Cleared by game over and set again by GameManager's restart; while false, Update skips all
	/// movement.
	/// </summary>
	[System.NonSerialized]
	public bool canControll;
    /// <summary>
    /// Lanes run from 0 to allTracks, so PlayerPositions and tors need at least five entries.
    /// </summary>
    private int allTracks = 4;
    private int track;
	/// <summary>
	/// Earliest time for the next lane change; jumpRate is the gap enforced after each one.
	/// </summary>
	float nextJump;
    private float jumpRate = 0.015f;
    /// <summary>
    /// The tilt angle holds for rotationRate seconds after a lane change, then returns to 0.
    /// </summary>
    private float rotationRate = 0.05f;
    private float nextRotation;
    /// <summary>
    /// Position the player eases toward; lane changes alter only its x.
    /// </summary>
    private Vector3 target;
    int dir;
	float angle;
    private GameObject world;
    //p
	private Transform playerPos;
	//p
    
    //gm
	private GameObject gameManager;
	private GameManager gManager;
    //gm

	private GameObject guis;
	private GUIs controlls;

	//p
	public bool gover;
	//p

    //Reference to the sound effect clips that will play during the game
    public AudioClip enemySound;
    public AudioClip powerSound;
	public AudioClip newLifeSound;

    public Transform[] PlayerPositions;
    public GameObject[] tors;
    public Transform fxLocator;
    public GameObject getPowerUpEffect;

	public bool hitBlock;
   
   //camera effects
   public GameObject kamera;
   public ParticleSystem getStarEffect;
   public ParticleSystem enemyHitEffect;

/// <summary>
/// Looked up in Awake so controlls exists before any Start or Update on this object runs.
/// </summary>
void Awake(){
		guis = GameObject.FindWithTag ("Controlls");
		controlls = guis.GetComponent<GUIs>();
        
}
    
	void Start () 
	{
		playerPos = transform;
		gameManager = GameObject.FindWithTag("GameManager");
		gManager = gameManager.GetComponent<GameManager>();
		// Registers this component with GameManager so its restart can give control back.
		gManager.playerScr = GetComponent<MyPlayer>();
        
        //Initial values of the Player
		canControll = true;
        // The middle of the five lanes.
        track = 2;
		// Starts with z at -0.5; later lane changes keep the player's current z.
		target = new Vector3 (playerPos.position.x, playerPos.position.y, -0.5f);
        hitBlock = true;
	}

	void gameOver()
	{

		canControll = false;
		gManager.gOver();
	}

	void Movment2 (){
        // A lane step needs a pending tap, room on that side and the jumpRate gap since the last
        // step; the tap is cleared so one tap moves one lane.
        if (controlls.right == true && track < allTracks && Time.time > nextJump) {
            nextJump = Time.time + jumpRate;
            nextRotation = Time.time + rotationRate;
            track++;
            angle = 25f;
            target = new Vector3(PlayerPositions[track].position.x, playerPos.position.y, playerPos.position.z);
            controlls.right = false;
        }
        if (controlls.left == true && track > 0 && Time.time > nextJump) {
            nextJump = Time.time + jumpRate;
            nextRotation = Time.time + rotationRate;
            track--;
            angle = -25f;
            target = new Vector3(PlayerPositions[track].position.x, playerPos.position.y, playerPos.position.z);
            controlls.left = false;
        }
        // A tap towards the edge from the outer lane is used up too, so it cannot move the
        // player back later.
        if (controlls.right == true && track == allTracks) {
            controlls.right = false;
        }
        if (controlls.left == true && track == 0) {
            controlls.left = false;
        }
        if (Time.time > nextRotation) {
            angle = 0;
        }
        // Lerp with Time.deltaTime * 20 covers about a third of the remaining gap per frame at 60
        // fps, so a move settles within a few frames.
        playerPos.position = Vector3.Lerp(playerPos.position, target, Time.deltaTime * 20);   
        // Tilts with yaw equal to angle and roll twice that, for example 25 and 50 degrees on a
        // right step.
        playerPos.rotation = Quaternion.Slerp(playerPos.rotation, Quaternion.Euler(new Vector3(0, angle, angle * 2)), Time.deltaTime * 5);
        // Only the model at the current lane's index is shown; the loop covers indices 0 to 4.
        for (int i = 0; i < 5; i++){
            if (i == track){
                tors[i].active = true;
            } else {
                tors[i].active = false;
            }
        }
	}

	void Update()
	{   
		if (canControll == true)
		{
			Movment2 ();
		}
	}

    //blocar entrada de todo game over para God Modo
        IEnumerator godMode(){
               // Ends the one-second window started by an enemy hit, after which enemy hits count
               // again.
               yield return new WaitForSeconds(1);
              hitBlock = true;
        }

	void OnCollisionEnter(Collision collision)
        {
               // hitBlock gates enemy hits: the first hit clears it and godMode sets it again a
               // second later.
               if (collision.collider.tag == "Enemy" && gManager.lives!=0 && hitBlock)
               {
                   this.hitBlock = false;
                //Play the enemy sound effect //
                if (PlayerPrefs.GetInt("soundOnOff") == 1)
                {
                    GetComponent<AudioSource>().PlayOneShot(enemySound, 1);
                }
                
                if (!this.controlls.isDevils)
                {
                    controlls.devils();  
                }
                
                // Deacrease the player's number of lives by one
 				gManager.lives--;
                this.enemyHitEffect.gameObject.transform.position = this.fxLocator.position;
                this.enemyHitEffect.gameObject.SetActive(true);
                this.enemyHitEffect.Play();
                this.kamera.SendMessage("OnDamage", 0.5f, SendMessageOptions.DontRequireReceiver);
                // The hit that takes lives to 0 ends the run; the lives != 0 checks on every
                // branch make later collisions do nothing.
                if (gManager.lives == 0){
					gameOver ();
				}
               Debug.Log ("enemy hit");
                   StartCoroutine(godMode());
               }

                else if (collision.collider.tag == "PowerUp" && gManager.lives!=0)
                {
                    //Play the power up sound effect
                    if (PlayerPrefs.GetInt("soundOnOff") == 1)
                    {
                        GetComponent<AudioSource>().PlayOneShot(powerSound, 1);
                    }
                    
                    if (!this.controlls.isAngels)
                    {
                        controlls.angels();
                    }
                    
                    //Increase the score...
	                if (gManager.actualLevel == 1)
	                {
	                gManager.score = gManager.score + 100;
	                }
	                if (gManager.actualLevel == 2)
	                {
	                gManager.score = gManager.score + 125;
	                }
	                if (gManager.actualLevel == 3)
	                {
	                gManager.score = gManager.score + 150;
	                }
	                if (gManager.actualLevel == 4)
	                {
	                gManager.score = gManager.score + 175;
	                }
	                if (gManager.actualLevel == 5)
	                {
	                gManager.score = gManager.score + 200;
	                }
	                if (gManager.actualLevel == 6)
	                {
	                gManager.score = gManager.score + 225;
	                }
	                if (gManager.actualLevel == 7)
	                {
	                gManager.score = gManager.score + 250;
	                }
	                if (gManager.actualLevel == 8)
	                {
	                gManager.score = gManager.score + 275;
	                }
	                if (gManager.actualLevel == 9)
	                {
	                gManager.score = gManager.score + 300;
	                }
	                if (gManager.actualLevel == 10)
	                {
	                gManager.score = gManager.score + 325;
	                }
                this.kamera.SendMessage("OnDamage", 0.5f, SendMessageOptions.DontRequireReceiver);
                Debug.Log ("power hit");
	                
                } else if (collision.collider.tag == "LifePowerUp" && gManager.lives!=0)
                {
                    //Play the power up sound effect
                    if (PlayerPrefs.GetInt("soundOnOff") == 1)
                    {
                        GetComponent<AudioSource>().PlayOneShot(newLifeSound, 1);
                    }
                    // This method applies no upper limit to lives.
                    gManager.lives++;
                    GameObject powerEffect = (GameObject)GameObject.Instantiate(this.getPowerUpEffect, this.fxLocator.position, Quaternion.identity);
                    // The spawned effect is removed after three seconds.
                    GameObject.Destroy(powerEffect, 3.0f);
                    this.kamera.SendMessage("OnDamage", 0.5f, SendMessageOptions.DontRequireReceiver);
                    Debug.Log ("power hit");
                }

        }
        
        /// <summary>
        /// Shows and plays the star effect, then ends on the next frame.
        /// </summary>
        IEnumerator GetStarFX(){
            this.getStarEffect.gameObject.SetActive(true);
            this.getStarEffect.Play();
    		yield return null;
        }
        
        IEnumerator enemyHitBlock(){
            yield return new WaitForSeconds(2.0f);
        this.hitBlock = false;
    		yield return null;
        }
}
