/*
 * Stores a room's x and z position and one flag per compass side.
 */
using UnityEngine;

public class Rooms {
	public float x, z;
	public bool North, West, South, East;

	public Rooms(float x, float z, bool N, bool W, bool S, bool E){

		this.x = x;
		this.z = z;
		North = N;
		West = W;
		South = S;
		East = E;

	}

}
