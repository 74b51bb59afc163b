using UnityEngine;

using UnityEngine.Networking;

//attach too pickups to give them abilities when interacted with

public class PickUp : MonoBehaviour {

    //sets type of pickup to change effect
    public string type;
    //the ammount the player grows 
    private float grow = 0.05f;

    //sets up point if blank
    void Start()
    {
        // A type set to null in the inspector is not caught here and matches neither branch below.
        if(type == string.Empty)
        {
            // Defaults an unset pickup to a point so it still grows the player.
            type = "Point";
        }
    }

    //gives the effect to the player once interacted with
    void OnTriggerEnter2D(Collider2D collision)
    {

        //if collision with the player 
        if(collision.tag == "Player")
        {
            //if point increase players size
            if(type == "Point")
            {
                //increases the size of the player
                collision.transform.localScale += new Vector3(grow, grow, 0);
                //destroy Point pickup
                Destroy(gameObject);
            }
            else if (type == "Buff")
            {
            }

        }

    }

}
