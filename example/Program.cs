using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, then plays the commands read from standard input, one a line,
/// in frames of 0.02 s.
/// </summary>
public static class Program
{
    public const float Frame = 0.02f;

    public static void Main()
    {
        Play(Console.In);
    }

    public static void Play(TextReader commands)
    {
        SewerScene.Build();
        Engine.Step(Frame);
        for (string line; (line = commands.ReadLine()) != null;)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            if (!Run(words)) Console.WriteLine("can't read: " + line.Trim());
        }
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - Frame / 2; t += Frame) Engine.Step(Frame);
    }

    static bool Run(string[] w)
    {
        GameObject player = GameObject.Find("Player");
        if (w[0] == "axis" && w.Length == 4) w = new[] { w[0], w[1] + " " + w[2], w[3] };  // "Mouse X"
        switch (w[0] + "/" + w.Length)
        {
            case "wait/2" when Number(w[1], out float seconds):
                Wait(seconds);
                return true;
            case "enter/2":
            case "leave/2":
                Named(w[1])?.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", player.GetComponent<CharacterController>());
                return true;
            case "press/2" when Enum.TryParse(w[1], out KeyCode pressed):
                Input.Press(pressed);
                Engine.Step(Frame);
                return true;
            case "hold/2" when Enum.TryParse(w[1], out KeyCode held):
                Input.Hold(held, true);
                return true;
            case "release/2" when Enum.TryParse(w[1], out KeyCode released):
                Input.Hold(released, false);
                return true;
            case "axis/3" when Number(w[2], out float value):
                Input.SetAxis(w[1], value);
                return true;
            case "goto/3" when Number(w[1], out float x) && Number(w[2], out float z):
                player.transform.position = new Vector3(x, player.transform.position.y, z);
                return true;
            case "send/3":
                Named(w[1])?.SendMessage(w[2]);
                return true;
            case "show/1":
                Show(player);
                return true;
        }
        return false;
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    static GameObject Named(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null) Console.WriteLine("no object named " + name + " in the scene");
        return found;
    }

    static void Show(GameObject player)
    {
        CreatureMove creature = GameObject.Find("Creature").GetComponent<CreatureMove>();
        MasterScript master = GameObject.Find("GameManager").GetComponent<MasterScript>();
        Console.WriteLine($"player {player.transform.position} room {player.GetComponent<PlayerTracker>().currentRoom}; "
            + $"creature {creature.transform.position} chase {(creature.inRange ? "on" : "off")}; "
            + $"gameStart {master.gameStart} dead {master.dead}; caption \"{GameObject.Find("Caption").GetComponent<Text>().text}\"");
    }
}
