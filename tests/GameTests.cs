/*
 * Checks the game by building the sewer scene and advancing the simulated clock through
 * Program.Wait. Each test then reads component fields and counts the lines Engine.printed
 * collects: sounds as "[sound] Name", prompts as "[screen] ...", the creature's rooms as "Room N",
 * and exceptions. The helpers find objects by name and send trigger messages with the player's
 * CharacterController as the other collider. Every wait also fails the test if any printed line
 * begins with "Exception".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene; the scene is global, so they run one at a time.</summary>
public class GameTests
{
    /// <summary>
    /// Room indices step by these offsets on a grid nine rooms wide, in the same order that Open
    /// lists the sides, so Steps[i] pairs with Open(room)[i]; for example, room 41's north
    /// neighbour is 50.
    /// </summary>
    static readonly int[] Steps = { 9, -1, -9, 1 };  // North, West, South, East

    static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    /// <summary>
    /// Counts only exact matches of the whole line.
    /// </summary>
    static int Count(string line) { return Engine.printed.Count(l => l == line); }
    static void Enter(string name) { GameObject.Find(name).SendMessage("OnTriggerEnter", Get<CharacterController>("Player")); }
    static void Leave(string name) { GameObject.Find(name).SendMessage("OnTriggerExit", Get<CharacterController>("Player")); }
    static bool[] Open(Rooms room) { return new[] { room.North, room.West, room.South, room.East }; }

    /// <summary>
    /// Builds the scene and runs one frame, so the first frame's setup has happened before a test
    /// acts.
    /// </summary>
    static void Start()
    {
        SewerScene.Build();
        Wait(Program.Frame);
    }

    static void Wait(float seconds)
    {
        Program.Wait(seconds);
        Assert.DoesNotContain(Engine.printed, l => l.StartsWith("Exception"));
    }

    /// <summary>
    /// Passes when some open side of the room leads to a neighbour whose x and z equal the
    /// creature's; y is ignored.
    /// </summary>
    static void AssertBeside(CreatureMove creature, int room)
    {
        Vector3 at = creature.transform.position;
        Assert.Contains(Enumerable.Range(0, 4), side => Open(creature.rooms[room])[side]
            && creature.rooms[room + Steps[side]].x == at.x && creature.rooms[room + Steps[side]].z == at.z);
    }

    [Fact]
    public void TheStartPlaysTheWalkthroughToItsEnd()
    {
        // The script is read from walkthrough.txt in the working directory, and playing it through
        // must end with the player dead.
        Program.Play(File.OpenText("walkthrough.txt"));
        Assert.DoesNotContain(Engine.printed, l => l.StartsWith("Exception"));
        Assert.True(Get<MasterScript>("GameManager").dead);
    }

    [Fact]
    public void AxesWalkShiftRunsSpaceJumpsAndLandsMouseTurns()
    {
        Start();
        Transform player = GameObject.Find("Player").transform;
        Vector3 start = player.position;
        Input.SetAxis("Vertical", 1);
        Wait(1);
        float walked = player.position.z - start.z;
        // One second at full forward axis must move the player between 4 and 5.5 units along z.
        Assert.InRange(walked, 4, 5.5f);
        Assert.Contains(Engine.printed, l => l.StartsWith("[sound] Footstep"));
        Input.Hold(KeyCode.LeftShift, true);
        Wait(1);
        // The second, shifted second must cover more than 1.5 times the first second's distance.
        Assert.True(player.position.z - start.z - walked > 1.5f * walked);
        Input.Hold(KeyCode.LeftShift, false);
        Input.Press(KeyCode.Space);
        Wait(0.3f);
        Assert.True(player.position.y > start.y + 1);
        Wait(1.5f);
        Assert.Equal(start.y, player.position.y);
        Assert.Equal(2, Count("[sound] Land"));
        Input.SetAxis("Mouse X", 1);
        Wait(0.5f);
        // A full Mouse X axis held for 0.5 s must give a yaw of 50 degrees, compared to two
        // decimal places.
        Assert.Equal(50f, player.eulerAngles.y, 2);
    }

    [Fact]
    public void CreaturePatrolsThroughOpenSidesNeverReversingAtAJunction()
    {
        Start();
        CreatureMove creature = Get<CreatureMove>("Creature");
        // Records the index of the creature's material in mats and adds it only when it changes,
        // so the list holds the sequence of animation frames.
        List<int> frames = new List<int> { 0 };
        for (int i = 0; i < 50; i++)
        {
            Wait(Program.Frame);
            int frame = Array.IndexOf(creature.mats, creature.rend.sharedMaterial);
            if (frame != frames.Last()) frames.Add(frame);
        }
        // The first nine changes must run 0 to 5 and wrap back to 0, so the walk cycle has six
        // frames.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 0, 1, 2 }, frames.Take(9));

        creature.speed = 25;
        Wait(40);
        List<int> visited = Engine.printed.Where(l => l.StartsWith("Room ")).Select(l => int.Parse(l.Substring(5))).ToList();
        Assert.Equal(67, visited[0]);
        Assert.True(visited.Count > 20);
        // Room 76 is put in front as the room before the first printed one; 67 minus 76 gives -9,
        // a step south.
        visited.Insert(0, 76);
        for (int i = 1; i + 1 < visited.Count; i++)
        {
            bool[] open = Open(creature.rooms[visited[i]]);
            // The difference between consecutive rooms must be a step whose side is open; any
            // other difference gives index -1, and indexing with it throws, which fails the test.
            Assert.True(open[Array.IndexOf(Steps, visited[i + 1] - visited[i])]);
            // Only rooms with one open side may send the creature back the way it came.
            if (open.Count(side => side) > 1) Assert.NotEqual(visited[i - 1], visited[i + 1]);
        }
    }

    [Fact]
    public void VoiceLinesCaptionForTheirClipAndOnceOnlyLinesWaitTheirTurn()
    {
        Start();
        VoiceCoordinator voice = Get<VoiceCoordinator>("VoiceManager");
        Text caption = voice.captionBox;
        Assert.StartsWith("Ritchie! Hey!", caption.text);
        Wait(voice.clips[7].length - 0.1f);
        // This entry comes 0.1 s before clips[7] ends, while its caption is still showing.
        Enter("EggRoom");
        Assert.Equal(0, Count("[sound] EggRoom"));
        Assert.StartsWith("Ritchie! Hey!", caption.text);
        Wait(0.2f);
        Assert.Equal("", caption.text);
        Enter("EggRoom");
        Wait(voice.clips[0].length + 0.1f);
        Enter("EggRoom");
        // Three entries to EggRoom give only one EggRoom sound.
        Assert.Equal(1, Count("[sound] EggRoom"));
        voice.Win();
        Assert.Equal(Color.black, caption.color);
        Assert.StartsWith("*Heavy breathing*", caption.text);
    }

    [Fact]
    public void GotAwayCaptionClearsAfterItsOwnClip()
    {
        Start();
        VoiceCoordinator voice = Get<VoiceCoordinator>("VoiceManager");
        voice.GotAway();
        // The caption must last as long as clips[9] and clear just after it.
        Wait(voice.clips[9].length - 0.1f);
        Assert.StartsWith("Fuck… I think I got away.", voice.captionBox.text);
        Wait(0.2f);
        Assert.Equal("", voice.captionBox.text);
    }

    [Fact]
    public void FinalIntroPlaysTheSearchLineOnceAfterTheGatesOpen()
    {
        Start();
        Enter("FinalIntro");
        Assert.Equal(0, Count("[sound] Cough"));
        MasterScript master = Get<MasterScript>("GameManager");
        // Two ButtonUpdate calls open the gates, standing in for both buttons.
        master.ButtonUpdate();
        master.ButtonUpdate();
        Enter("FinalIntro");
        Enter("FinalIntro");
        Assert.Equal(1, Count("[sound] Cough"));
    }

    [Fact]
    public void TurnedFloorTileTurnsItsFloorBack()
    {
        Start();
        // The floor's yaw must be 270 degrees, to three decimal places.
        Assert.Equal(270f, GameObject.Find("Floor").transform.localEulerAngles.y, 3);
    }

    [Fact]
    public void TextureTilerRepeatsOnlyTheWallsOwnMaterial()
    {
        SewerScene.Build();
        Renderer wall = Get<Renderer>("Wall");
        // The material is captured before the first frame, so after that frame it can be told
        // apart from the wall's own.
        Material shared = wall.sharedMaterial;
        Wait(Program.Frame);
        Assert.Equal(new Vector2(3, 3), wall.sharedMaterial.mainTextureScale);
        // The wall ends up with a 3 by 3 scale, while the material it first shared keeps 1 by 1.
        Assert.Equal(new Vector2(1, 1), shared.mainTextureScale);
    }

    [Fact]
    public void TitleImageTakesTheScreensHeightKeepingItsAspect()
    {
        Start();
        // With the screen 1080 high, the title must be 1080 high and 800 wide.
        Assert.Equal(new Vector2(800, 1080), Get<RectTransform>("Title").sizeDelta);
    }

    [Fact]
    public void ButtonsPromptReportOnceAndTogetherOpenTheGates()
    {
        Start();
        MasterScript master = Get<MasterScript>("GameManager");
        Assert.Equal(2.5f, Get<Light>("Button1").intensity);
        Assert.Equal(0, Count("[screen] Hit E on Button"));
        Enter("Button1");
        Wait(Program.Frame);
        Assert.Equal(1, Count("[screen] Hit E on Button"));
        Input.Press(KeyCode.E);
        Wait(Program.Frame);
        Input.Press(KeyCode.E);
        Wait(Program.Frame);
        // Pressing E twice on one button must not start the game; the second button is needed as
        // well.
        Assert.False(master.gameStart);
        Leave("Button1");
        Enter("Button2");
        Input.Press(KeyCode.E);
        Wait(Program.Frame);
        Assert.True(master.gameStart);
        // Once started, the creature's speed is 15.
        Assert.Equal(15f, master.creature.speed);
    }

    [Fact]
    public void DogBarksTwoSecondsAfterEachCallUntilFoundThenStage3()
    {
        Start();
        MasterScript master = Get<MasterScript>("GameManager");
        master.ButtonUpdate();
        master.ButtonUpdate();
        Wait(1.9f);
        Assert.Equal(0, Count("[sound] Bark"));
        Wait(0.2f);
        // The first bark comes between 1.9 and 2.1 s after the gates open.
        Assert.Equal(1, Count("[sound] Bark"));
        Wait(19.5f);
        Assert.Equal(1, Count("[sound] Bark"));
        Enter("DogTrigger");
        Wait(Program.Frame);
        Assert.Equal(1, Count("[sound] Richie"));
        Assert.NotNull(GameObject.Find("Dog"));
        Assert.Null(GameObject.Find("DogTrigger"));
        // Finding the dog plays Richie once, removes only the trigger and raises the creature's
        // speed to 25.
        Assert.Equal(25f, master.creature.speed);
        Wait(25);
        // No bark follows in the next 25 s.
        Assert.Equal(1, Count("[sound] Bark"));
    }

    [Fact]
    public void TouchingTheCreatureKillsAndFreezesItOnItsCaughtFrames()
    {
        Start();
        CreatureMove creature = Get<CreatureMove>("Creature");
        Transform player = GameObject.Find("Player").transform;
        Enter("Creature");
        Wait(1);
        Assert.True(Get<MasterScript>("GameManager").dead);
        Vector3 creatureAt = creature.transform.position, playerAt = player.position;
        Input.SetAxis("Vertical", 1);
        Input.SetAxis("Mouse X", 1);
        Wait(1);
        // Once the player is dead, input moves neither the creature nor the player and does not
        // turn the player.
        Assert.Equal(creatureAt, creature.transform.position);
        Assert.Equal(playerAt, player.position);
        Assert.Equal(0f, player.eulerAngles.y);
        // The material index must stay between 6 and 10.
        Assert.InRange(Array.IndexOf(creature.mats, creature.rend.sharedMaterial), 6, 10);
    }

    [Fact]
    public void SneakyTriggerStartsAChaseTowardThePlayerAndTheExitEndsIt()
    {
        Start();
        CreatureMove creature = Get<CreatureMove>("Creature");
        // The player is placed at (150, 1, 200) so that the chase has a target.
        GameObject.Find("Player").transform.position = new Vector3(150, 1, 200);
        Enter("SneakyTrigger");
        Assert.Contains(Engine.printed, l => l.StartsWith("[sound] Run"));
        Assert.True(Get<AudioSource>("Music").isPlaying);
        Wait(2);
        Assert.True(creature.transform.position.x > 105);
        Leave("ExitTrigger");
        Vector3 at = creature.transform.position;
        // Leaving the exit must put the creature at either (100, 200) or (175, 25) in x and z.
        Assert.True(at.x == 100 && at.z == 200 || at.x == 175 && at.z == 25);
        Assert.False(Get<AudioSource>("Music").isPlaying);
        Leave("ExitTrigger");
        // Leaving the exit twice plays GottaGoVoice only once.
        Assert.Equal(1, Count("[sound] GottaGoVoice"));
    }

    [Fact]
    public void TeleportComesInThroughAnOpenSideAndStage3EscapesBringItBack()
    {
        Start();
        CreatureMove creature = Get<CreatureMove>("Creature");
        creature.TeleportToPlayer();
        AssertBeside(creature, 41);
        Wait(13);
        // Within 13 s of the teleport, the creature must walk into room 41.
        Assert.Contains("Room 41", Engine.printed);
        creature.TriggerHowl();
        Assert.Equal(1, Count("[sound] Howl"));

        creature.Stage3();
        Enter("SneakyTrigger");
        Wait(10.5f);
        int teleports = Count("finished Teleportation");
        Leave("ExitTrigger");
        float waited = 0;
        // Steps one frame at a time until a new teleport is printed, stopping at 11 s.
        for (; Count("finished Teleportation") == teleports && waited < 11; waited += Program.Frame) Wait(Program.Frame);
        // The teleport must come about 10 s after the escape, give or take 0.1 s.
        Assert.InRange(waited, 9.9f, 10.1f);
        AssertBeside(creature, 41);
    }

    [Fact]
    public void EggsBringTheCreatureOrAHowlAndComeBackAfter30Seconds()
    {
        Start();
        Wait(7);
        Renderer egg = Get<Renderer>("Egg1");
        for (int squash = 1; squash <= 3; squash++)
        {
            Enter("Egg1");
            Enter("Egg1");
            // Two entries count as one squash, and each squash adds exactly one teleport or one
            // howl.
            Assert.Equal(squash, Count("finished Teleportation") + Count("[sound] Howl"));
            Assert.Equal("EggSquished", egg.sharedMaterial.name);
            Wait(30);
            // After 30 s, the egg's material is back to "Egg".
            Assert.Equal("Egg", egg.sharedMaterial.name);
        }
        // WTF plays once if any squash brought a howl, and not at all otherwise.
        Assert.Equal(Count("[sound] Howl") > 0 ? 1 : 0, Count("[sound] WTF"));
    }
}
