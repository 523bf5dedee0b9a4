/*
 * Keeps one sound player across scenes: the first instance is stored in instance and kept on load,
 * later copies destroy themselves, and EjecutarSonido overlaps clips through PlayOneShot.
 */
using UnityEngine;

public class ControladorSondios : MonoBehaviour
{
    private AudioSource audio;

    public static ControladorSondios instance { get; private set; }
    private void Awake()
    {
        audio = GetComponent<AudioSource>();
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void EjecutarSonido(AudioClip clip)
    {
        audio.PlayOneShot(clip);
    }
}
