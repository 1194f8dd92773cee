/*
 * Tells a ship's BotAi that it reached this waypoint when the ship enters the trigger, passing
 * this transform.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour
{
    private void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ship"))
        {
            BotAi bot = other.GetComponent<BotAi>();
            bot.ReachWayPoint(transform);
        }
    }
}
