/*
 * Defines a networked component for player objects that has no fields or methods.
 */
using UnityEngine;

using UnityEngine.Networking;

public class PlayerValues : NetworkBehaviour {

    

}
