//stand-in for the unity engine's old networking: no server or network is rebuilt
using System;

namespace UnityEngine.Networking;

public class NetworkBehaviour : MonoBehaviour
{
    public bool isLocalPlayer { get; internal set; }

    public virtual void OnStartLocalPlayer()
    {
    }
}

public class SyncVarAttribute : Attribute
{
}
