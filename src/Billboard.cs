using UnityEngine;

/// <summary>
/// Turns the creature about the vertical axis so that its back is to the camera: the sprite faces
/// the player, and -transform.forward points at them.
/// </summary>
public class Billboard : MonoBehaviour
{
    void Update()
    {
        Vector3 away = transform.position - Camera.main.transform.position;
        away.y = 0;
        transform.forward = away;
    }
}
