/*
 * Calls the creature's TriggerRange when a Player-tagged collider enters this trigger, but only
 * while the creature is not yet in range.
 */
using UnityEngine;

public class SneakyScript : MonoBehaviour {
	public CreatureMove creature;

	void OnTriggerEnter (Collider other){
		if(other.tag == "Player"){
			if(!creature.inRange){
				creature.TriggerRange ();
			}
		}

	}
}
