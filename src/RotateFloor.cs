using UnityEngine;

public class RotateFloor : MonoBehaviour
{
    Transform thisPos;
    Transform floorPos;
    // Start is called before the first frame update
    void Start()
    {
        thisPos = this.gameObject.transform;
        // Throws if this object has no child; the first child must be the visible floor.
        floorPos = this.gameObject.transform.GetChild(0);
        //床のくるくるを修正
        if(thisPos.eulerAngles.y == 270 || thisPos.eulerAngles.y == 90)
        {
            // Runs once at startup, and only when the y angle reads exactly 90 or 270.
            floorPos.Rotate(0, -90, 0, Space.Self);
        }
    }
}
