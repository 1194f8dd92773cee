using UnityEngine;

/// <summary>
/// Sits on a ship's collider and holds the ship's health, which torpedoes damage.
/// </summary>
public class HitDetector : MonoBehaviour
{
    public Health health;
}
