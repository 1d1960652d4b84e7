/*
 * When the player leaves this trigger during a chase, the chase ends through creature.ExitRange.
 */
using UnityEngine;

public class ExitScript : MonoBehaviour
{
    public CreatureMove creature;

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player" && creature.inRange) 
        {
            creature.ExitRange();
        }
    }

}
