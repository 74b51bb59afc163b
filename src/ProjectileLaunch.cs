using UnityEngine;

using UnityEngine.Networking;

/// <summary>
/// Range is measured from the owning player's current position, not from the launch point.
/// </summary>
public class ProjectileLaunch : MonoBehaviour {

    //stores refernced player
    public GameObject player;

    // Use this for initialization
    void Start () {
        //sets up the projectiles scale to be apropriate size based on players size
        transform.localScale = new Vector3(0.5f * player.transform.localScale.x, 0.5f * player.transform.localScale.x, 0);
	}
    
	// Update is called once per frame
	void Update () {
        
        //Move the projectile forwards
        transform.position += transform.up * Time.deltaTime * 8;

        //destorys the object if its player is gone or its moved out of range of 5 units
        if(!player || Vector2.Distance(transform.position, player.transform.position) > 5)
        {
            // A projectile travels at 8 units per second, so a still shooter loses it after about
            // 0.6 s.
            Destroy(gameObject);
        }

        
	}
}
