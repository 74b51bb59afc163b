using UnityEngine;

using UnityEngine.Networking;

using System.Collections;

using System.Collections.Generic;

/// <summary>
/// Only the local player runs Start and Update logic; hp is the only field synced, so other values
/// differ per client.
/// </summary>
public class PlayerControlls : NetworkBehaviour {

    //stores speed of player
    private float speed;

    //used to check if boosting is enabled
    public bool boosting;

    //playerstats 
    [SyncVar]
    public float hp;
    /// <summary>
    /// Set only on the local player, so remote copies keep the serialized value.
    /// </summary>
    public float maxhp;
    public float credits;

    //boosting stats
    public float stamina;
    public float maxstamina;

    //allows for script to be used accross platforms
    //left-click on pc used to fire projectile
    public int shoot;

    //right-click mouse on pc used to boost
    public int boost = 1;

    //called when the local player is started (occurs on player that belongs to the client checks for null by default)
    public override void OnStartLocalPlayer()
    {
        //sets the camera to folow the player
        Camera.main.GetComponent<CameraScaling>().setTarget(gameObject.transform);

        //loads the UI
        transform.Find("Canvas").GetComponent<Canvas>().enabled = true;
    }

    // Use this for initialization
    void Start() {

        //initial setup for player if it belongs to the client
        if (!isLocalPlayer)
        {
            // Remote copies skip setup, so their stamina regeneration never starts and speed stays
            // 0.
            return;
        }

        //sets the starting health to 100
        hp = 100f;

        //sets the max health the player can have to what it was at the start of the game (100)
        maxhp = hp;

        //sets the starting stamina to 100
        stamina = 100f;

        //sets the max stamina the player can have to what it was at the start of the game (100)
        maxstamina = stamina;

        //sets speed value to 1
        speed = 1f;
        
        //starts a coroutine for regenerating stamina
        StartCoroutine(RegStamina());
        

    }
	
	// Update is called once per frame
	void Update () {

        //code for the player 
        //return if not local player
        if (!isLocalPlayer)
        {
            // Movement only runs locally; other clients see positions only through whatever syncs
            // the transform.
            return; 
        }
        
        //makes the player folow the mouse
        FollowMouse();

        //code fires the projectile
        if (Input.GetMouseButtonUp(shoot))
        {
            GetComponent<Animator>().SetTrigger("Shoot");
            //fires the projectile
            Shoot();
        }

        //code for boost
        
        //if right click and not boosting
        if (Input.GetMouseButtonDown(boost))
        {
            Boost();
        }
        //else if right click and boosting
        else if (Input.GetMouseButtonUp(boost))
        {
            // Speed is only lowered when a boost was active, so releasing without boosting leaves
            // speed unchanged.
            if (boosting)
            {
                boosting = false;
                speed -= 5;
            }
            else
            {
                boosting = false;
            }

        }

        //if stamina is below 0 turn of the boost
        if (stamina < 0 && boosting)
        {
            // Stamina must drop strictly below 0, so boosting ends one drain step after reaching
            // zero.
            boosting = false;
            speed -= 5;
        }


        //when not boosting
        if (!boosting)
        {
            //slow down as scale increases
            speed = 2 - (transform.localScale.x / 20);

            //ensures that the speed never reaches below 0.5
            if (speed < 0.5f)
            {
                speed = 0.5f;
            }
        }
        else
        {
            // Drain is per frame rather than per second, so boost length depends on frame rate.
            stamina -= 0.7f;
        }


    }

    //allows character to move towards where the cursor is
    void FollowMouse()
    {

        //sets the camera value to primary camera
        Camera camera = Camera.main;

        //stores the position of the mouse
        Vector3 mpos = Input.mousePosition;

        //gets the screen pos for the player
        Vector3 playerPosition = Camera.main.WorldToScreenPoint(transform.position);

        //sets the z position of the mouse based in camera and the players depth
        mpos.z = Mathf.Abs(transform.position.z - camera.transform.position.z);

        //applies movement stat based on direction the player is facing constently
        transform.position += transform.up * Time.deltaTime * speed;

        //subtracts the players pos from the mouse pos to calculate the remainder of the mouses pos
        mpos.x -= playerPosition.x;
        // z keeps the camera distance, but only x and y feed the angle below.
        mpos.y -= playerPosition.y;


        //calculates the rotation need to look at the mouse
        var angle = Mathf.Atan2(mpos.y, mpos.x) * Mathf.Rad2Deg;

        //rotates the sprite
        transform.rotation = Quaternion.Euler(new Vector3(0,0, angle - 90));


    }

    //logic for shooting the projectile
    void Shoot()
    {

        //get all transforms
        Transform[] allChildren = gameObject.transform.GetComponentsInChildren<Transform>();

        //finds the transform for the barrel
        foreach(Transform child in allChildren)
        {
            //name of the barrel
            if(child.name == "Barrel")
            {
                //check if scale is bigger then 1 if true fire
                if(gameObject.transform.localScale.x > 1)
                {
                    //stores object and instantiates projectile
                    GameObject projectile = Instantiate(Resources.Load<GameObject>("Projectile"));
                    //sets projectile default pos and rotation and uses asigns the player the projectile is apart of
                    projectile.transform.position = child.position;
                    // The projectile takes the barrel's facing, so it flies along the player's
                    // forward direction.
                    projectile.transform.rotation = child.rotation;
                    // ProjectileLaunch reads this in its Start, so it must be assigned before the
                    // next frame.
                    projectile.GetComponent<ProjectileLaunch>().player = gameObject;

                    //cost of firing the projectile
                    gameObject.transform.localScale -= new Vector3(0.02f, 0.02f, 0);
                }
            }
        }




    }


    //boosts player
    void Boost()
    {
        //if player has stamina left and isn't boosting
        if (stamina > 0 && !boosting)
        {
            // The +5 is undone by the -5 on release or exhaustion; while not boosting, Update
            // recomputes speed from scale anyway.
            boosting = true;
            speed += 5;
        }
    }


    //gradually creates stamina
    IEnumerator RegStamina()
    {
        //if not boosting add 2 stamina
        if (!boosting)
        {
            // Clamps so regeneration never pushes stamina above maxstamina.
            if((stamina + 2) > maxstamina)
            {
                stamina = maxstamina;
            }
            else
            {
                stamina += 2;
            }
        }

        //waits 0.5 seconds before calling couroutine again forming a loop
        yield return new WaitForSeconds(0.5f);
        // Each run starts a new coroutine after 0.5 s, giving a 4 stamina per second loop that
        // ends only when the object is disabled or destroyed.
        StartCoroutine(RegStamina());
    }
}
