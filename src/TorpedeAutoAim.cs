/*
 * Redirects the linked torpedo toward any Ship-tagged collider that enters this trigger, unless
 * that collider is the shooter's own object.
 */
using UnityEngine;

public class TorpedeAutoAim : MonoBehaviour
{
    public Torpeda torpeda;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ship"))
            if(!torpeda.whoShotMe || other.gameObject != torpeda.whoShotMe.gameObject)
                torpeda.AimToTheShip(other.transform);
    }
}
