/*
 * Keeps a set of active warning types and, while any remain, plays the warning sound at most once
 * per interval. Other scripts add and remove types through the lazily found singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarningSound : MonoBehaviour
{
    private static WarningSound _instance;
    public static WarningSound Instance
    {
        get
        {
            if (_instance == null)
            {
                // If no instance exists in the scene this stays null, and the search repeats on
                // every access.
                _instance = FindObjectOfType<WarningSound>();
            }

            return _instance;
        }
    }

    public float interval = 10f;
    private float lastWarningMoment;
    public List<WarningType> warnings = new List<WarningType>();

    public enum WarningType
    {
        lowHp,
        lowAir,
        tooDeep
    }

    public void AddWarning(WarningType warningType)
    {
        if (!warnings.Contains(warningType))
        {
            warnings.Add(warningType);
        }
    }

    public void RemoveWarning(WarningType warningType)
    {
        if (warnings.Contains(warningType))
        {
            warnings.Remove(warningType);
        }
    }

    private void Update()
    {
        if (warnings.Count > 0)
        {
            // lastWarningMoment starts at 0, so with an interval of 10 the first sound plays only
            // once game time passes 10 seconds.
            if (Time.time - lastWarningMoment > interval)
            {
                Sounds.Instance.PlaySound(Sounds.Instance.warning);
                lastWarningMoment = Time.time;
            }
        }
    }
}
