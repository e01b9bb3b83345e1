using System;
using UnityEngine;
using static Scenes;

/// <summary>
/// The start: does the engine's part for the main menu, the level map and the heart check-up, and
/// plays them with the mouse as a player would. What the scripts log is printed as it comes.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.WriteLine("-- main menu");
        DropDownThenAnnimate intro = BuildMenu().intro;
        Engine.Run(3f);
        Click(intro.Buttons.transform.GetChild(0).gameObject);
        Console.WriteLine("Loaded " + Application.loadedLevelName);

        Console.WriteLine("-- level map, a fresh save");
        LevelSelection map = BuildMap();
        Engine.Run(1f);
        Click(map.Buttons.transform.GetChild(0).gameObject);
        Console.WriteLine("Loaded " + Application.loadedLevelName);

        Console.WriteLine("-- heart check-up");
        CheckUpScene s = BuildCheckUp();
        Engine.Run(0.5f);
        Drag(s.gpTools[0].transform.GetChild(0).gameObject, s.pointer);
        Click(s.cap);
        Drag(s.picker, s.cotton);
        Drag(s.picker, s.gelBottle);
        // The picker's clip calls these animation events.
        s.picker.SendMessage("cottonIsColliding");
        s.picker.SendMessage("changeCottonImage");
        s.picker.SendMessage("ShowNextTool");
        Drag(s.injectionBtn, s.injectionPointer);
        s.injectionPerform.SendMessage("ShowNextTool");
        Drag(s.oxyWire, s.oxyPointer);
        Engine.Run(4.5f);
        Click(s.nextButton);
        Console.WriteLine("Loaded " + Application.loadedLevelName + ", saved GameLevel " + PlayerPrefs.GetInt("GameLevel"));

        Console.WriteLine("-- level map");
        map = BuildMap();
        Engine.Run(1f);
        Console.WriteLine("Stage 2 open: " + map.Buttons.transform.GetChild(1).GetComponent<tk2dButton>().enabled);
    }
}
