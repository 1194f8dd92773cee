// Stand-in for the ads-and-cloud SDK's start-up object: there is no cloud save to fetch here, so
// its Start stands for the end of the cloud load.
using BraroLia;
using UnityEngine;

public class GBNHZinit : MonoBehaviour
{
    public static bool isLoaded;

    void Start()
    {
        isLoaded = true;
        LanridorEventManager.TriggerEvent(LanridorEvent.CLOUD_LOADED);
    }
}
