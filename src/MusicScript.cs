using UnityEngine;

public class MusicScript : MonoBehaviour
{
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void BeginChase()
    {
        audioSource.Play();
    }

    public void EndChase()
    {
        audioSource.Stop();
    }
}
