using UnityEngine;

public class ReproducirSonido : MonoBehaviour
{
    // El único reproductor de sonidos de la escena
    public static ReproducirSonido Instance;

    void Awake()
    {
        Instance = this;
    }

    public void HacerSonido(AudioClip clip)
    {
        GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
