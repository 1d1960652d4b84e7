using UnityEngine;

public class MonsterSounds : MonoBehaviour
{
    public AudioClip howl;
    private AudioSource audioSource;
    private VoiceCoordinator voice;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        voice = GameObject.Find("VoiceManager").GetComponent<VoiceCoordinator>();
    }

    public void CustomHowl()
    {
        audioSource.PlayOneShot(howl, 1f);
        voice.WTF();
    }
}
