/*
 * An object the player reaches in the level. On contact with a Player-tagged collider, it reports
 * to master.DogUpdate, activates the doggy object and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DogScript : MonoBehaviour
{
    private MasterScript master;
    public GameObject doggy;
    public AudioSource audioSource;
    public AudioClip bark;

    public bool barkable = true;

    // Start is called before the first frame update
    void Start()
    {
        master = GameObject.Find("GameManager").GetComponent<MasterScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            master.DogUpdate();
            doggy.SetActive(true);
            Destroy(this.gameObject);
        }
    }

    public void Bark()
    {
        if(barkable)
        {
            // Clearing barkable at once means calls in the next 20 seconds are ignored. The clip
            // itself plays 2 seconds after the accepted call.
            barkable = false;
            StartCoroutine("BarkNow");
            StartCoroutine("BarkCooldown");
        }
    }

    IEnumerator BarkNow()
    {
        yield return new WaitForSeconds(2);
        audioSource.PlayOneShot(bark, 1f);
    }

    IEnumerator BarkCooldown()
    {
        yield return new WaitForSeconds(20);
        barkable = true;
    }
}
