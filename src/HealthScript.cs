using UnityEngine;
using UnityEngine.Networking;

//script for the healthbar

public class HealthScript : NetworkBehaviour {

    //reference to player
    private PlayerControlls player;

    /// <summary>
    /// Assumes the bar sits two levels below the object holding PlayerControlls.
    /// </summary>
    void Start()
    {
        //reference to player in hierarchy
        player = transform.parent.parent.GetComponent<PlayerControlls>();
    }

    /// <summary>
    /// On a remote copy maxhp stays 0 because Start returns early there, so the division gives a
    /// non-finite width.
    /// </summary>
    void Update()
    {
        //sets the scale of the size bar based on the players hp
        transform.localScale = new Vector3(1 * (player.hp / player.maxhp), 1, 1);
    }

}
