using UnityEngine;

//script for the stamina bar

public class StaminaScript : MonoBehaviour {

    //reference to player
    private PlayerControlls player;

    /// <summary>
    /// Assumes the bar sits two levels below the PlayerControlls object, with no null check.
    /// </summary>
    void Start()
    {
        //reference to player in hierarchy
        player = transform.parent.parent.GetComponent<PlayerControlls>();
    }

    // Update is called once per frame
    void Update () {
        //sets the scale of the bar based on the players stamina
        transform.localScale = new Vector3(1 * (player.stamina / player.maxstamina), 1, 1);


	}

}
