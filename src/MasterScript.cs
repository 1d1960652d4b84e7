using UnityEngine;

/// <summary>
/// Arms the buttons, opens the gates once all are pressed, keeps the dog barking until it is found
/// and moves the creature through its stages.
/// </summary>
public class MasterScript : MonoBehaviour
{
    public VoiceCoordinator voice;
    public CreatureMove creature;
    public DogScript dog;
    public ButtonActivate[] buttons;

    public bool gameStart = false;
    public bool dead = false;
    private int pressed = 0;
    private bool dogFound = false;

    void Start()
    {
        foreach (ButtonActivate button in buttons)
        {
            button.ButtonTrigger();
        }
    }

    void Update()
    {
        // Bark has its own cooldown, so asking every frame gives one bark per 20 seconds.
        if (gameStart && !dogFound)
        {
            dog.Bark();
        }
    }

    public void ButtonUpdate()
    {
        pressed++;
        if (pressed == buttons.Length)
        {
            gameStart = true;
            creature.Stage2();
        }
    }

    public void DogUpdate()
    {
        dogFound = true;
        voice.Richie();
        creature.Stage3();
    }

    public void EggTrigger()
    {
        if (!creature.inRange)
        {
            creature.TeleportToPlayer();
        }
    }

    public void Death()
    {
        dead = true;
    }
}
