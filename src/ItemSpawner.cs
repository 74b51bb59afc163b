using UnityEngine;
using UnityEngine.Networking;

//spawns pick up items around in the scene

public class ItemSpawner : MonoBehaviour {

    //counts how many items are left to spawn
    private float counter = 100;

    // Update is called once per frame
    void Update () {
		// One item per frame, so the 100 pickups appear over the first 100 frames rather than at
		// once.
		if(counter > 0)
        {
            GameObject item = Instantiate(Resources.Load<GameObject>("GivePoints"));
            // Spread over a 10 by 10 square centred on the origin.
            item.transform.position = new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), 0);
            counter -= 1;
            
            
        }

	}

}
