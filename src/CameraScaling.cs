using UnityEngine;

using UnityEngine.Networking;

//attach to camera

public class CameraScaling : MonoBehaviour {

    //refernce player position
    //stores target to folow
    private Transform player;

    /// <summary>
    /// Camera z is pulled back by twice the player's x scale plus 2, so a scale of 1 puts it at -4
    /// and a scale of 3 at -8.
    /// </summary>
    void Update()
    {
        //if target check for null (used when player is destroyed)
        if (player)
        {
            //calculate new depth based on player scale
            float depth = -((player.localScale.x * 2) + 2);

            //apply new camera position
            transform.position = new Vector3(player.position.x, player.position.y, depth);
        }
    }

    //sets the player transform to folow
    public void setTarget(Transform target)
    {
        // Until this is called Update moves nothing, since a null target fails the check.
        player = target;
    }

}
