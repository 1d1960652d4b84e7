/*
 * Moves the creature room by room on a 9 by 9 grid, chases the player when in range, and calls
 * master.Death on contact. While roaming, Update slides it along one axis toward destX/destZ. Once
 * it reaches or passes that point, findDest snaps it there and picks the next open neighbor from
 * rooms, avoiding turning back. TriggerRange and ExitRange switch between roaming and chasing;
 * while chasing, Update pushes the rigidbody with force instead. The teleport methods set
 * position, direction and the current and destination rooms together. Stage2 and Stage3 raise
 * speed and schedule a jump next to the player, and Animator loops through materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreatureMove : MonoBehaviour
{
    /// <summary>
    /// xDir and zDir are the unit direction of travel; every method that sets them clears both
    /// first, so at most one is nonzero.
    /// </summary>
    private float xDir;

    /// <summary>
    /// True only while findDest runs; Update checks it before calling findDest.
    /// </summary>
    public bool calculating;
    /// <summary>
    /// Set by TriggerRange and cleared by ExitRange; while true, Update skips grid movement and
    /// applies the chase force.
    /// </summary>
    public bool inRange;
    /// <summary>
    /// Loop flag for findDest's random pick, reset at the start of each call.
    /// </summary>
    bool choiceOkay = false;
    /// <summary>
    /// Set by Stage3; after that, each ExitRange schedules TeleCooldown.
    /// </summary>
    private bool finalCountdown = false;
    /// <summary>
    /// Once set, Update holds the creature still and Animator switches to materials 6 to 10.
    /// </summary>
    private bool caught = false;
    /// <summary>
    /// Needs at least 11 entries: 0 to 5 for the roaming loop and 6 to 10 once caught.
    /// </summary>
    public Material[] mats;
    public Renderer rend;

    public Rigidbody rb;
    public VoiceCoordinator voice;
    public PlayerTracker tracker;
    private MasterScript master;
    public MusicScript music;

    /// <summary>
    /// 81 rooms form a 9 by 9 grid 25 units apart, where index = row * 9 + column. Adding 9 moves
    /// one room toward higher z, and adding 1 moves one room toward higher x.
    /// </summary>
    public Rooms[] rooms = new Rooms[81];

    /// <summary>
    /// speed scales the roaming Translate; speedF scales the chase impulse.
    /// </summary>
    public float speed = 2f;
    public float speedF = 5f;
    public float timeDif = 0.1f;
    float zDir = -1f;

    /// <summary>
    /// The defaults match the first spawn in TeleportToSpawn: room 76 at (100, 200), heading to
    /// room 67 at (100, 175) with zDir -1.
    /// </summary>
    public float currentX = 100f;
    public float currentZ = 200f;
    public float destX = 100f;
    public float destZ = 175f;

    /// <summary>
    /// currentRoom is the room being left and destRoom the one being entered; findDest uses
    /// currentRoom to avoid turning back.
    /// </summary>
    int currentRoom = 76;
    int destRoom = 67;

    // Start is called before the first frame update
    void Start()
    {
        // Starts the material loop, which restarts itself when it finishes.
        StartCoroutine("Animator");

        master = GameObject.Find("GameManager").GetComponent<MasterScript>();

        // Each entry gives the room's world x and z, then four passage flags. The coordinates must
        // equal column * 25 and row * 25 for that index, because neighbors are reached by index
        // arithmetic. For example, 76 = 8 * 9 + 4, so rooms[76] is at x 100, z 200.
        rooms[0] = new Rooms(0, 0, false, false, false, false);
        rooms[1] = new Rooms(25, 0, true, false, false, true);
        rooms[2] = new Rooms(50, 0, true, true, false, true);
        rooms[3] = new Rooms(75, 0, true, true, false, true);
        rooms[4] = new Rooms(100, 0, false, true, false, true);
        rooms[5] = new Rooms(125, 0, false, true, false, true);
        rooms[6] = new Rooms(150, 0, true, true, false, true);
        rooms[7] = new Rooms(175, 0, false, true, false, false);
        rooms[8] = new Rooms(200, 0, false, false, false, false);
        rooms[9] = new Rooms(0, 25, false, false, false, true);
        rooms[10] = new Rooms(25, 25, false, false, true, false);
        rooms[11] = new Rooms(50, 25, true, false, true, false);
        rooms[12] = new Rooms(75, 25, false, false, true, true);
        rooms[13] = new Rooms(100, 25, false, true, false, true);
        rooms[14] = new Rooms(125, 25, false, true, false, false);
        rooms[15] = new Rooms(150, 25, true, false, true, false);
        rooms[16] = new Rooms(175, 25, false, true, false, false);
        rooms[17] = new Rooms(200, 25, true, false, false, false);
        rooms[18] = new Rooms(0, 50, false, false, false, true);
        rooms[19] = new Rooms(25, 50, false, true, false, true);
        rooms[20] = new Rooms(50, 50, true, true, true, true);
        rooms[21] = new Rooms(75, 50, false, true, false, true);
        rooms[22] = new Rooms(100, 50, true, true, false, false);
        rooms[23] = new Rooms(125, 50, true, false, false, true);
        rooms[24] = new Rooms(150, 50, false, true, true, true);
        rooms[25] = new Rooms(175, 50, false, true, false, true);
        rooms[26] = new Rooms(200, 50, true, true, true, false);
        rooms[27] = new Rooms(0, 75, true, false, false, true);
        rooms[28] = new Rooms(25, 75, false, true, false, false);
        rooms[29] = new Rooms(50, 75, true, false, true, false);
        rooms[30] = new Rooms(75, 75, true, false, false, true);
        rooms[31] = new Rooms(100, 75, true, true, true, false);
        rooms[32] = new Rooms(125, 75, true, false, true, true);
        rooms[33] = new Rooms(150, 75, true, true, false, true);
        rooms[34] = new Rooms(175, 75, true, true, false, false);
        rooms[35] = new Rooms(200, 75, true, false, true, false);
        rooms[36] = new Rooms(0, 100, false, false, true, true);
        rooms[37] = new Rooms(25, 100, false, true, false, true);
        rooms[38] = new Rooms(50, 100, true, true, true, false);
        rooms[39] = new Rooms(75, 100, false, false, true, true);
        rooms[40] = new Rooms(100, 100, false, true, true, true);
        rooms[41] = new Rooms(125, 100, false, true, true, false);
        rooms[42] = new Rooms(150, 100, true, false, true, false);
        rooms[43] = new Rooms(175, 100, true, false, true, false);
        rooms[44] = new Rooms(200, 100, true, false, true, false);
        rooms[45] = new Rooms(0, 125, true, false, false, true);
        rooms[46] = new Rooms(25, 125, true, true, false, true);
        rooms[47] = new Rooms(50, 125, false, true, true, false);
        rooms[48] = new Rooms(75, 125, false, false, false, true);
        rooms[49] = new Rooms(100, 125, false, true, false, true);
        rooms[50] = new Rooms(125, 125, true, true, false, false);
        rooms[51] = new Rooms(150, 125, true, false, true, true);
        rooms[52] = new Rooms(175, 125, false, true, true, false);
        rooms[53] = new Rooms(200, 125, true, false, true, false);
        rooms[54] = new Rooms(0, 150, false, false, true, false);
        rooms[55] = new Rooms(25, 150, false, false, true, true);
        rooms[56] = new Rooms(50, 150, true, true, false, true);
        rooms[57] = new Rooms(75, 150, false, true, false, true);
        rooms[58] = new Rooms(100, 150, false, true, false, true);
        rooms[59] = new Rooms(125, 150, true, true, true, false);
        rooms[60] = new Rooms(150, 150, true, false, true, false);
        rooms[61] = new Rooms(175, 150, true, false, false, true);
        rooms[62] = new Rooms(200, 150, false, true, true, false);
        rooms[63] = new Rooms(0, 175, false, false, false, true);
        rooms[64] = new Rooms(25, 175, true, false, false, true);
        rooms[65] = new Rooms(50, 175, false, true, true, true);
        rooms[66] = new Rooms(75, 175, false, true, false, true);
        rooms[67] = new Rooms(100, 175, false, true, false, false);
        rooms[68] = new Rooms(125, 175, true, false, true, true);
        rooms[69] = new Rooms(150, 175, true, true, true, false);
        rooms[70] = new Rooms(175, 175, true, false, true, true);
        rooms[71] = new Rooms(200, 175, false, true, false, false);
        rooms[72] = new Rooms(0, 200, false, false, false, false);
        rooms[73] = new Rooms(25, 200, false, false, true, true);
        rooms[74] = new Rooms(50, 200, false, true, false, true);
        rooms[75] = new Rooms(75, 200, false, true, false, false);
        rooms[76] = new Rooms(100, 200, false, false, true, false);
        rooms[77] = new Rooms(125, 200, false, false, true, false);
        rooms[78] = new Rooms(150, 200, false, false, true, true);
        rooms[79] = new Rooms(175, 200, false, true, true, false);
        rooms[80] = new Rooms(200, 200, false, false, false, false);
    }

    void Update()
    {
        if (!caught)
        {
            if (!inRange)
            {
                // Zeroing velocity keeps leftover chase force from moving the body while Translate
                // drives it.
                rb.velocity = new Vector3(0, 0, 0);
                Vector3 moveByUnits = new Vector3(xDir, 0, zDir);
                transform.Translate(moveByUnits * Time.deltaTime * speed, Space.World);

                currentX = transform.position.x;
                currentZ = transform.position.z;

                // The arrival test depends on the direction of travel. Toward higher x or z, the
                // creature has arrived once both coordinates are at or past the target; otherwise,
                // once both are at or below it. The untravelled axis already equals its target, so
                // only the moving axis matters. For example, from (100, 200) with zDir -1, the
                // else branch fires once z drops to 175 or below.
                if (xDir > 0 || zDir > 0)
                {
                    if (currentZ >= destZ && currentX >= destX)
                    {
                        if (!calculating)
                        {
                            findDest();
                        }
                    }
                }
                else
                {
                    if (currentZ <= destZ && currentX <= destX)
                    {
                        if (!calculating)
                        {
                            findDest();
                        }
                    }
                }
            }
            else if (Time.timeScale == 1)
            {
                // Paused whenever timeScale is not 1, so no force builds up while the game is
                // paused. An impulse of force times frame time pushes the same at any frame rate.
                rb.AddForce(-transform.forward * speedF * Time.deltaTime, ForceMode.Impulse);
            }
        }
        else
        {
            rb.velocity = new Vector3(0, 0, 0);
            xDir = 0;
            zDir = 0;
        }
    }

    /// <summary>
    /// Switches Update to the chase force and starts the chase voice and music.
    /// </summary>
    public void TriggerRange()
    {
        inRange = true;
        voice.Run();
        music.BeginChase();
    }
    public void ExitRange()
    {
        // Roaming restarts from a spawn point rather than from where the chase ended.
        TeleportToSpawn();
        inRange = false;
        voice.GotAway();
        music.EndChase();
        
        // After Stage3, each escape is followed 10 seconds later by a jump next to the player.
        if (finalCountdown)
        {
            StartCoroutine("TeleCooldown");
        }
    }
    public void TriggerHowl()
    {
        // Needs a MonsterSounds component on the same object.
        GetComponent<MonsterSounds>().CustomHowl();
    }
    IEnumerator TeleCooldown()
    {
        yield return new WaitForSeconds(10);
        TeleportToPlayer();
    }


    public void TeleportToSpawn()
    {
        // With int arguments the upper bound is excluded, so option is 0 or 1, each equally
        // likely.
        int option = Random.Range(0, 2);

        // Spawn at room 76 (100, 200), heading to room 67 along -z.
        if (option == 0)
        {
            currentX = 100;
            currentZ = 200;

            xDir = 0;
            zDir = 0;

            transform.position = new Vector3(currentX, 2.31f, currentZ);

            destX = 100;
            destZ = 175;

            currentRoom = 76;
            destRoom = 67;

            zDir = -1;
        }
        else
        {
            // Spawn at room 16 (175, 25), heading to room 15 along -x.
            currentX = 175;
            currentZ = 25;

            xDir = 0;
            zDir = 0;

            transform.position = new Vector3(currentX, 2.31f, currentZ);

            destX = 150;
            destZ = 25;

            currentRoom = 16;
            destRoom = 15;

            xDir = -1;
        }
    }

    /// <summary>
    /// Places the creature in the neighbor of the player's room on a random open side and sends it
    /// toward the player's room. For example, if the player is in room 40 and North is chosen, the
    /// creature appears in room 49 at (100, 125) with destination (100, 100) and zDir -1.
    /// </summary>
    public void TeleportToPlayer()
    {
        zDir = 0;
        xDir = 0;

        // tracker.currentRoom indexes the grid directly, so it must be between 0 and 80.
        int playerRoom = tracker.currentRoom;
        List<string> choices = new List<string>();

        if (rooms[playerRoom].North)
        {
            choices.Add("North");
        }

        if (rooms[playerRoom].West)
        {
            choices.Add("West");
        }

        if (rooms[playerRoom].South)
        {
            choices.Add("South");
        }

        if (rooms[playerRoom].East == true)
        {
            choices.Add("East");
        }

        string[] options = choices.ToArray();

        int choice = Random.Range(0, options.Length);
        Debug.Log("Got list and choice");

        // The chosen name is the player room's side, so the creature walks the opposite way. From
        // North it starts at +9 with zDir -1; from South at -9 with zDir 1; from West at -1 with
        // xDir 1; from East at +1 with xDir -1.
        if (options[choice] == "North")
        {
            int teleport = playerRoom + 9;
            Rooms telepo = rooms[teleport];

            currentX = telepo.x;
            currentZ = telepo.z;

            transform.position = new Vector3(currentX, 2.31f, currentZ);

            destX = rooms[playerRoom].x;
            destZ = rooms[playerRoom].z;

            // Recording the arrival room as currentRoom makes findDest, on reaching the player's
            // room, avoid heading straight back.
            currentRoom = teleport;
            destRoom = playerRoom;

            zDir = -1;
        }
        else if (options[choice] == "South")
        {
            int teleport = playerRoom - 9;
            Rooms telepo = rooms[teleport];

            currentX = telepo.x;
            currentZ = telepo.z;

            transform.position = new Vector3(currentX, 2.31f, currentZ);

            destX = rooms[playerRoom].x;
            destZ = rooms[playerRoom].z;

            currentRoom = teleport;
            destRoom = playerRoom;

            zDir = 1;
        }
        else if (options[choice] == "West")
        {
            int teleport = playerRoom - 1;
            Rooms telepo = rooms[teleport];

            currentX = telepo.x;
            currentZ = telepo.z;

            transform.position = new Vector3(currentX, 2.31f, currentZ);

            destX = rooms[playerRoom].x;
            destZ = rooms[playerRoom].z;

            currentRoom = teleport;
            destRoom = playerRoom;

            xDir = 1;
        }
        else if (options[choice] == "East")
        {
            int teleport = playerRoom + 1;
            Rooms telepo = rooms[teleport];

            currentX = telepo.x;
            currentZ = telepo.z;

            transform.position = new Vector3(currentX, 2.31f, currentZ);

            destX = rooms[playerRoom].x;
            destZ = rooms[playerRoom].z;

            currentRoom = teleport;
            destRoom = playerRoom;

            xDir = -1;
        }
        Debug.Log("finished Teleportation");
    }
    /// <summary>
    /// Touching the player ends the game through master.Death and freezes the creature through
    /// caught.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            master.Death();
            caught = true;
        }
    }
    /// <summary>
    /// Raises roaming and chase speed and, 20 seconds later, jumps next to the player.
    /// </summary>
    public void Stage2()
    {
        speed = 15;
        speedF = 14;

        StartCoroutine("ChaseTheBastard");
    }

    IEnumerator ChaseTheBastard()
    {
        yield return new WaitForSeconds(20);
        // inRange is read after the wait, so a chase already under way is not interrupted.
        if (!inRange)
        {
            TeleportToPlayer();
        }
    }

    /// <summary>
    /// Raises only the roaming speed; speedF keeps its current value. It also sets finalCountdown
    /// and schedules the first jump after 10 seconds.
    /// </summary>
    public void Stage3()
    {
        finalCountdown = true;
        speed = 25;
        StartCoroutine("ChaseTheBastardExtreme");
    }

    IEnumerator ChaseTheBastardExtreme()
    {
        yield return new WaitForSeconds(10);
        if (!inRange)
        {
            TeleportToPlayer();
        }
    }
       
    
    /// <summary>
    /// Runs on arrival. It snaps to the exact target, lists the open sides of the room just
    /// reached, and sets the next target one room away. With one exit it takes that exit, even if
    /// it leads back; with more, it draws at random until the pick isn't the room it came from.
    /// </summary>
    void findDest()
    {
        Debug.Log("Room " + destRoom);
        calculating = true;
        choiceOkay = false;

        xDir = 0;
        zDir = 0;

        // Snapping removes the last frame's overshoot, so the position stays on the 25-unit grid.
        transform.position = new Vector3(destX, 2.31f, destZ);

        List<string> choices = new List<string>();

        if (rooms[destRoom].North)
        {
            choices.Add("North");
        }

        if (rooms[destRoom].West )
        {
            choices.Add("West");
        }

        if (rooms[destRoom].South)
        {
            choices.Add("South");
        }

        if (rooms[destRoom].East == true)
        {
            choices.Add("East");
        }

        string[] options = choices.ToArray();

        Debug.Log("Outputting choices");
        for(int i = 0; i < options.Length; i++)
        {
            Debug.Log("Choice " + options[i]);
        }
        
        // A single exit is a dead end, so turning back is allowed here.
        if (options.Length <= 1)
        {
            Debug.Log("If only one option");
            if (options[0] == "North")
            {
                Debug.Log("Going North");
                int newDest = destRoom + 9;
                currentRoom = destRoom;
                destRoom = newDest;
                destX = rooms[destRoom].x;
                destZ = rooms[destRoom].z;
                zDir = 1;
            }
            else if (options[0] == "South")
            {
                Debug.Log("Going South");
                int newDest = destRoom - 9;
                currentRoom = destRoom;
                destRoom = newDest;
                destX = rooms[destRoom].x;
                destZ = rooms[destRoom].z;
                zDir = -1;
            }
            else if (options[0] == "West")
            {
                Debug.Log("Going West");
                int newDest = destRoom - 1;
                currentRoom = destRoom;
                destRoom = newDest;
                destX = rooms[destRoom].x;
                destZ = rooms[destRoom].z;
                xDir = -1;
            }
            else if (options[0] == "East")
            {
                Debug.Log("Going East");
                int newDest = destRoom + 1;
                currentRoom = destRoom;
                destRoom = newDest;
                destX = rooms[destRoom].x;
                destZ = rooms[destRoom].z;
                xDir = 1;
            }
        }

        else
        {
            // Each neighbor is a different room, so at most one exit leads back to currentRoom;
            // with two or more exits, the redraw loop ends.
            while (choiceOkay == false)
            {
                int o = Random.Range(0, options.Length);
                Debug.Log(o);

                if (options[o] == "North")
                {
                    // For example, arriving at room 40 from room 49 with exits North and West:
                    // North gives 49, which equals currentRoom, so it is rejected, and the loop
                    // redraws until West (39) comes up.
                    int newDest = destRoom + 9;

                    if (newDest != currentRoom)
                    {
                        Debug.Log("Going North");
                        choiceOkay = true;
                        // currentRoom becomes the room just reached before destRoom advances, so
                        // the next call knows where the creature came from.
                        currentRoom = destRoom;
                        destRoom = newDest;
                        destX = rooms[destRoom].x;
                        destZ = rooms[destRoom].z;
                        zDir = 1;
                    }
                }
                else if (options[o] == "South")
                {
                    int newDest = destRoom - 9;

                    if (newDest != currentRoom)
                    {
                        Debug.Log("Going South");
                        choiceOkay = true;
                        currentRoom = destRoom;
                        destRoom = newDest;
                        destX = rooms[destRoom].x;
                        destZ = rooms[destRoom].z;
                        zDir = -1;
                    }
                }
                else if (options[o] == "West")
                {
                    int newDest = destRoom - 1;

                    if (newDest != currentRoom)
                    {
                        Debug.Log("Going West");
                        choiceOkay = true;
                        currentRoom = destRoom;
                        destRoom = newDest;
                        destX = rooms[destRoom].x;
                        destZ = rooms[destRoom].z;
                        xDir = -1;
                    }
                }
                else if (options[o] == "East")
                {
                    int newDest = destRoom + 1;

                    if (newDest != currentRoom)
                    {
                        Debug.Log("Going East");
                        choiceOkay = true;
                        currentRoom = destRoom;
                        destRoom = newDest;
                        destX = rooms[destRoom].x;
                        destZ = rooms[destRoom].z;
                        xDir = 1;
                    }
                }
            }
        }
        calculating = false;
    }

    /// <summary>
    /// Shows one material every timeDif seconds. While free, it cycles through 0 to 5: six frames,
    /// 0.6 s per loop at the default of 0.1. Once caught, it uses 6 to 10 and skips the sixth frame
    /// and its wait. caught is rechecked before each frame, so a capture switches sets mid-loop.
    /// </summary>
    IEnumerator Animator()
    {
        yield return new WaitForSeconds(timeDif);

        if (!caught)
        {
            rend.sharedMaterial = mats[0];
        } else
        {
            rend.sharedMaterial = mats[6];
        }
       

        yield return new WaitForSeconds(timeDif);

        if (!caught)
        {
            rend.sharedMaterial = mats[1];
        }
        else
        {
            rend.sharedMaterial = mats[7];
        }

        yield return new WaitForSeconds(timeDif);

        if (!caught)
        {
            rend.sharedMaterial = mats[2];
        } else
        {
            rend.sharedMaterial = mats[8];
        }
        
        yield return new WaitForSeconds(timeDif);

        if (!caught)
        {
            rend.sharedMaterial = mats[3];
        } else
        {
            rend.sharedMaterial = mats[9];
        }
        
        yield return new WaitForSeconds(timeDif);

        if (!caught)
        {
            rend.sharedMaterial = mats[4];
        } else
        {
            rend.sharedMaterial = mats[10];
        }
       

        if (!caught)
        {
            yield return new WaitForSeconds(timeDif);
            rend.sharedMaterial = mats[5];
        }

        // Starting a new copy keeps the loop going after this one ends.
        StartCoroutine("Animator");
    }
}
