/*
 * Moves a torpedo ahead at a fixed speed while easing its rotation and position toward a target
 * heading and track that other scripts and surface triggers can change. Start stores the spawn
 * heading as the target and flattens the pitch. Update then advances both a virtual target point
 * and the object, and blends the two. AimToTheShip redirects the heading, and surface triggers
 * level it. Any other collider except the shooter's takes damage and triggers Explode.
 */
using UnityEngine;

public class Torpeda : MonoBehaviour
{
    private float speed = 10;
    private float minDistanceToSurface = 1f;

    public float damage;
    public HitDetector whoShotMe;
    private Vector3 targetPosition;
    private Vector3 forward;
    private Quaternion targetRotation;

    public GameObject[] possibleExplosions;
    public ParticleSystem airParticles;

    private void Start()
    {
        SetRotations();

        // When spawned above y = -58, the trail particles get no gravity, the same state a surface
        // trigger sets.
        if(transform.position.y > -58f)
            if (airParticles)
            {
                var particleForce = airParticles.main;
                particleForce.gravityModifierMultiplier = 0;
            }
    }
    /// <summary>
    /// Stores the spawn rotation as the target, then zeroes pitch and roll, so Update slerps back
    /// toward the original tilt at a weight of 0.4 per second.
    /// </summary>
    private void SetRotations()
    {
        targetRotation = transform.rotation;
        forward = transform.forward;
        targetPosition = transform.position;
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }

    void Update()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 0.4f);
        // The target point moves along the stored direction at the same speed, so it stays a
        // steady guide while the heading is still turning.
        targetPosition += forward * speed * Time.deltaTime;
        transform.position += transform.forward * speed * Time.deltaTime;
        // The lerp weight is deltaTime scaled by the dot product of the current facing and the
        // travel direction. When they are aligned it pulls fully toward the track, at a right
        // angle it gives no pull, and when they are opposite the weight turns negative.
        transform.position = Vector3.Lerp(transform.position, targetPosition, Time.deltaTime * Vector3.Dot(transform.forward, forward) );
    }

    public void AimToTheShip(Transform other)
    {
        // Multiplying by the old magnitude keeps the direction's length, so speed along the track
        // is unchanged.
        forward = (other.position - transform.position).normalized * forward.magnitude;
        targetRotation = Quaternion.LookRotation(other.position - transform.position);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Water") || other.CompareTag("Air"))
        {
            float yAngle = transform.eulerAngles.y;
            targetRotation = Quaternion.Euler(0, yAngle, 0);
            forward = new Vector3(forward.x, 0, forward.z).normalized * forward.magnitude;
            // Holds the track one unit below the surface collider's y. For example, water at 0
            // puts the target at -1.
            targetPosition = new Vector3(transform.position.x, other.transform.position.y - minDistanceToSurface, transform.position.z);

            if (airParticles)
            {
                var particleForce = airParticles.main;
                particleForce.gravityModifierMultiplier = 0;
            }
        }
        else if(!other.CompareTag("Air"))
        {
            HitDetector hitDetector = other.GetComponent<HitDetector>();

            // If no shooter is set and the collider has no HitDetector, both are null and compare
            // equal, so nothing explodes.
            if (hitDetector != whoShotMe)
            {
                if (hitDetector)
                    hitDetector.health.ChangeHealth(-damage);

                Explode();
            }
        }
    }

    public void Explode()
    {
        int randomExplosion = Random.Range(0, possibleExplosions.Length);
        Instantiate(possibleExplosions[randomExplosion], transform.position, Quaternion.identity);

        if (airParticles)
        {
            // The trail is unparented and kept for 8 seconds with emission off, so its existing
            // particles fade instead of vanishing with the torpedo.
            airParticles.transform.SetParent(null);
            Destroy(airParticles.gameObject, 8f);
            var particleEmission = airParticles.emission;
            particleEmission.enabled = false;
        }
        Sounds.Instance.PlayExplosion();
        Destroy(gameObject);
    }
}
