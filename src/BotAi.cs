using UnityEngine;

/// <summary>
/// A bot ship sails from waypoint to waypoint, back to the first after the last.
/// </summary>
public class BotAi : MonoBehaviour
{
    public Transform[] wayPoints;
    public float speed = 5;
    private int currentWayPoint;

    void Update()
    {
        Vector3 direction = wayPoints[currentWayPoint].position - transform.position;
        transform.rotation = Quaternion.LookRotation(direction);
        transform.position += direction.normalized * speed * Time.deltaTime;
    }

    public void ReachWayPoint(Transform point)
    {
        if (point == wayPoints[currentWayPoint])
        {
            currentWayPoint = (currentWayPoint + 1) % wayPoints.Length;
        }
    }
}
