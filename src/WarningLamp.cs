/*
 * Toggles a lamp object every half second while enabled, and turns it off on disable.
 */
using UnityEngine;

public class WarningLamp : MonoBehaviour
{
    public GameObject activeLamp;
    private float timer;
    private float period = 0.5f;

    private void Update()
    {
        // The timer starts at zero, so the first frame toggles the lamp at once.
        timer-= Time.deltaTime;
        if(timer < 0)
        {
            timer = period;
            activeLamp.SetActive(!activeLamp.activeInHierarchy);
        }
    }

    private void OnDisable()
    {
        activeLamp.SetActive(false);
    }
}
