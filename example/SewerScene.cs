using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The host's part: builds the scene that shared/jobs.md describes with the game's own scripts,
/// wired as the scene would wire them. Clips and materials are blank placeholders.
/// </summary>
public static class SewerScene
{
    static readonly (string name, float length)[] VoiceClips =
    {
        ("EggRoom", 4), ("LadderBut", 4), ("AllFuses", 4), ("FusePickup", 3), ("Gate", 7), ("LightsOut", 12),
        ("NeedsFuses", 5), ("OpeningVoice", 6), ("Richie", 8), ("GottaGoVoice", 5), ("Run1", 4), ("Run2", 3),
        ("Run3", 2), ("FlashAndMap", 9), ("WTF", 3), ("Clip15", 3), ("Cough", 10),
    };

    public static void Build()
    {
        Engine.Clear();
        Screen.width = 1920;
        Screen.height = 1080;

        GameObject manager = new GameObject("GameManager", typeof(MasterScript));
        GameObject voiceManager = new GameObject("VoiceManager", typeof(AudioSource), typeof(VoiceCoordinator));
        VoiceCoordinator voice = voiceManager.GetComponent<VoiceCoordinator>();
        voice.clips = VoiceClips.Select(c => new AudioClip(c.name, c.length)).ToArray();
        voiceManager.GetComponent<AudioSource>().clip = new AudioClip("WinVoice", 15);
        voice.captionBox = new GameObject("Caption", typeof(RectTransform), typeof(Text)).GetComponent<Text>();

        GameObject player = new GameObject("Player", typeof(CharacterController), typeof(AudioSource), typeof(FirstPersonController), typeof(PlayerTracker));
        player.tag = "Player";
        player.transform.position = new Vector3(130, 1, 95);
        GameObject camera = new GameObject("MainCamera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.SetParent(player.transform);
        camera.transform.localPosition = new Vector3(0, 0.8f, 0);

        GameObject music = new GameObject("Music", typeof(AudioSource), typeof(MusicScript));
        music.GetComponent<AudioSource>().clip = new AudioClip("ChaseMusic", 120);

        GameObject creatureObject = new GameObject("Creature", typeof(Rigidbody), typeof(Renderer), typeof(AudioSource), typeof(CreatureMove), typeof(MonsterSounds), typeof(Billboard));
        creatureObject.transform.position = new Vector3(100, 2.31f, 200);
        CreatureMove creature = creatureObject.GetComponent<CreatureMove>();
        creature.mats = Enumerable.Range(0, 11).Select(i => new Material("CreatureFrame" + i)).ToArray();
        creature.rend = creatureObject.GetComponent<Renderer>();
        creature.rend.sharedMaterial = creature.mats[0];
        creature.rb = creatureObject.GetComponent<Rigidbody>();
        creature.voice = voice;
        creature.tracker = player.GetComponent<PlayerTracker>();
        creature.music = music.GetComponent<MusicScript>();
        creatureObject.GetComponent<MonsterSounds>().howl = new AudioClip("Howl", 4);

        new GameObject("SneakyTrigger", typeof(SneakyScript)).GetComponent<SneakyScript>().creature = creature;
        new GameObject("ExitTrigger", typeof(ExitScript)).GetComponent<ExitScript>().creature = creature;
        new GameObject("EggRoom", typeof(EggRoom));
        new GameObject("FinalIntro", typeof(FinalIntro));
        foreach (string name in new[] { "Egg1", "Egg2" })
        {
            GameObject egg = new GameObject(name, typeof(Renderer), typeof(EggSquish));
            egg.GetComponent<EggSquish>().mats = new[] { new Material("EggSquished"), new Material("Egg") };
            egg.GetComponent<Renderer>().sharedMaterial = new Material("Egg");
        }

        ButtonActivate[] buttons = new[] { "Button1", "Button2" }.Select(name =>
        {
            ButtonActivate button = new GameObject(name, typeof(Light), typeof(Renderer), typeof(ButtonActivate)).GetComponent<ButtonActivate>();
            button.redGlow = button.GetComponent<Light>();
            button.redGlow.intensity = 0;
            button.buttonImage = button.GetComponent<Renderer>();
            button.mats = new[] { new Material("ButtonLit"), new Material("ButtonPressed") };
            button.buttonImage.sharedMaterial = new Material("ButtonDark");
            return button;
        }).ToArray();

        GameObject dog = new GameObject("Dog");
        dog.SetActive(false);
        DogScript dogTrigger = new GameObject("DogTrigger", typeof(AudioSource), typeof(DogScript)).GetComponent<DogScript>();
        dogTrigger.doggy = dog;
        dogTrigger.audioSource = dogTrigger.GetComponent<AudioSource>();
        dogTrigger.bark = new AudioClip("Bark", 1);

        MasterScript master = manager.GetComponent<MasterScript>();
        master.voice = voice;
        master.creature = creature;
        master.dog = dogTrigger;
        master.buttons = buttons;

        FirstPersonController controller = player.GetComponent<FirstPersonController>();
        controller.master = master;
        controller.voice = voice;
        Serialize(controller, "m_IsWalking", true);
        Serialize(controller, "m_WalkSpeed", 5f);
        Serialize(controller, "m_RunSpeed", 10f);
        Serialize(controller, "m_RunstepLenghten", 0.7f);
        Serialize(controller, "m_JumpSpeed", 10f);
        Serialize(controller, "m_StickToGroundForce", 10f);
        Serialize(controller, "m_GravityMultiplier", 2f);
        Serialize(controller, "m_MouseLook", new MouseLook());
        Serialize(controller, "m_UseFovKick", true);
        Serialize(controller, "m_UseHeadBob", true);
        Serialize(controller, "m_StepInterval", 5f);
        Serialize(controller, "m_FootstepSounds", new[] { new AudioClip("Footstep1", 0.3f), new AudioClip("Footstep2", 0.3f) });
        Serialize(controller, "m_JumpSound", new AudioClip("Jump", 0.4f));
        Serialize(controller, "m_LandSound", new AudioClip("Land", 0.3f));

        GameObject tile = new GameObject("FloorTile", typeof(RotateFloor));
        new GameObject("Floor").transform.SetParent(tile.transform);
        tile.transform.eulerAngles = new Vector3(0, 90, 0);
        GameObject wall = new GameObject("Wall", typeof(Renderer), typeof(TextureTiler));
        wall.GetComponent<Renderer>().sharedMaterial = new Material("SewerBrick");
        GameObject title = new GameObject("Title", typeof(RectTransform), typeof(ScreenSizing));
        title.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 540);
    }

    /// <summary>Sets a [SerializeField] field, as Unity's loader does.</summary>
    static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
