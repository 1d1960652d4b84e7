/*
 * A switch the player can use with E. ButtonTrigger arms it by showing the first material and
 * lighting the glow. The trigger callbacks track whether a Player-tagged collider is inside, and
 * OnGUI shows the prompt while the switch is armed and the player is in range. Pressing E then
 * disarms it, shows the second material, darkens the light and reports to master.ButtonUpdate.
 */
using UnityEngine;

public class ButtonActivate : MonoBehaviour
{
    private MasterScript master;
    public Light redGlow;
    public Renderer buttonImage;
    public Material[] mats;

    public bool ready = false;
    public bool colliding;
    public string labelText = "Hit E on Button";

    public void ButtonTrigger()
    {
        buttonImage.sharedMaterial = mats[0];
        redGlow.intensity = 2.5f;
        ready = true;
    }

    private void OnGUI()
    {
        if (colliding && ready)
        {
            GUI.Box(new Rect((Screen.width / 2) - 60, Screen.height - 50, 120, 25), labelText);
        }
    }


    void Start()
    {
        // Needs a scene object named GameManager that carries a MasterScript.
        master = GameObject.Find("GameManager").GetComponent<MasterScript>();

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            colliding = true;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            colliding = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && colliding && ready)
        {
            // Clearing ready first means each arming produces at most one ButtonUpdate call.
            ready = false;
            buttonImage.sharedMaterial = mats[1];
            redGlow.intensity = 0.0f;
            master.ButtonUpdate();
        }
    }
}
