using UnityEngine;

/// <summary>
/// Plays the game's sound effects at the volume that the menu saved, and none while sound is off.
/// </summary>
public class Sounds : MonoBehaviour
{
    private static Sounds _instance;
    public static Sounds Instance => _instance == null ? (_instance = FindObjectOfType<Sounds>()) : _instance;

    public AudioSource source;
    public AudioClip warning;
    public AudioClip[] explosions;

    public void PlaySound(AudioClip clip)
    {
        // The menu writes both settings on its first load; until then sound counts as on at full volume.
        if (PlayerPrefs.GetInt("soundOnOff", 1) != 0)
        {
            source.PlayOneShot(clip, PlayerPrefs.GetFloat("sound", 1f));
        }
    }

    public void PlayExplosion()
    {
        PlaySound(explosions[Random.Range(0, explosions.Length)]);
    }
}
