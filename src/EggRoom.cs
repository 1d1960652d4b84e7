/*
 * Asks the VoiceCoordinator on the object named VoiceManager for its EggRoom line each time a
 * Player-tagged collider enters.
 */
using UnityEngine;

public class EggRoom : MonoBehaviour
{
    private VoiceCoordinator voice;

    void Start()
    {
        voice = GameObject.Find("VoiceManager").GetComponent<VoiceCoordinator>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            voice.EggRoom();
        }
    }
}
