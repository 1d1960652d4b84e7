using UnityEngine;

public class PlayerTracker : MonoBehaviour
{
    public int currentRoom;

    /// <summary>
    /// The room on CreatureMove's grid nearest the player: rooms are 25 units apart and
    /// index = row * 9 + column.
    /// </summary>
    void Update()
    {
        int column = Mathf.RoundToInt(transform.position.x / 25);
        int row = Mathf.RoundToInt(transform.position.z / 25);
        currentRoom = row * 9 + column;
    }
}
