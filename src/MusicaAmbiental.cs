using UnityEngine;
public class MusicaAmbiental : MonoBehaviour
{
    // El Audio source que reproducira las canciones
    private AudioSource audioSource;

    public AudioClip Musica1; // La canción que se reproducirá en el área de inicio
    public AudioClip Musica2; // La canción que se reproducirá en el puente
    public AudioClip MusicaBoss; // La canción que se reproducirá despues de pasar por unas puertas en la segunda mitad del puente

    /// <summary>
    /// audioSource stays null until Start, so calling a Reproducir method earlier throws.
    /// </summary>
    void Start()
    {
        // Obtener el componente AudioSource del objeto
        audioSource = GetComponent<AudioSource>();
    }
    // En estos métodos se cambia la canción para reproducir la siguiente
    public void ReproducirMusica1()
    {
        // Play restarts the track from the beginning, even when this clip is already playing.
        audioSource.clip = Musica1;
        audioSource.Play();
    }

    public void ReproducirMusica2()
    {
        audioSource.clip = Musica2;
        audioSource.Play();
    }

    public void ReproducirMusicaBoss()
    {
        audioSource.clip = MusicaBoss;
        audioSource.Play();
    }
}
