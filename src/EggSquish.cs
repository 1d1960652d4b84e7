/*
 * An egg that reacts to the player at most once per 30 seconds. It shows the first material, then
 * makes a weighted random choice. EggTimer later re-arms it and shows the second material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EggSquish : MonoBehaviour
{
    private bool squished = false;
    private MasterScript master;
    private MonsterSounds monsterSounds;

    public Material[] mats;
    private Renderer rend;
    // Start is called before the first frame update
    void Start()
    {
        master = GameObject.Find("GameManager").GetComponent<MasterScript>();
        monsterSounds = GameObject.Find("Creature").GetComponent<MonsterSounds>();
        rend = gameObject.GetComponent<Renderer>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !squished)
        {
            rend.sharedMaterial = mats[0];
            // Range(0, 10) yields 0 to 9, so 0 to 3 (four in ten) calls master.EggTrigger and the
            // other six make the creature howl.
            int choice = Random.Range(0, 10);

            if (choice <= 3)
            {
                master.EggTrigger();
            }
            else
            {
                monsterSounds.CustomHowl();
            }

            squished = true;
            StartCoroutine("EggTimer");
        }
    }

    IEnumerator EggTimer()
    {
        yield return new WaitForSeconds(30);
        squished = false;
        rend.sharedMaterial = mats[1];

    }
}
