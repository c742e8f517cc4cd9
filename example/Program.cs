// Stand-in for the Unity host: runs the frames, shows the screen on the console and passes the
// player's moves, one line of standard input a frame in the solve phase.
using System;
using System.Collections.Generic;
using Beldator.PlayIt;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public const float FrameLength = 0.1f;

    private static readonly HashSet<BasketEntity> itemsShown = new HashSet<BasketEntity>();
    private static readonly Dictionary<Text, string> textsShown = new Dictionary<Text, string>();

    public static int Main(string[] args)
    {
        string mode = args.Length > 0 ? args[0] : "click";
        var goal = BasketGameHandler.GoalEvaluation.CountOrPlace;
        if ((mode != "click" && mode != "drag") || (args.Length > 1 && !Enum.TryParse(args[1], out goal)))
        {
            Console.Error.WriteLine("usage: [click|drag] [Count|CountAndPlace|CountOrPlace]");
            return 2;
        }
        ExampleScene.Load(mode == "drag", goal);
        bool input = true;
        // after the round is decided, on through the restart until the next round has started
        while (ExampleScene.roundsStarted < 2)
        {
            if (input && ExampleScene.handler.inputEnabled)
            {
                string line = Console.ReadLine();
                input = line != null;
                string answer = input ? PlayerMoves.Apply(line) : null;
                if (answer != null)
                {
                    Console.WriteLine("> " + answer);
                }
            }
            EngineLoop.RunFrame(FrameLength);
            Show();
        }
        return 0;
    }

    /// <summary>
    /// Prints each item as it comes into view and each shown Text whose content changed; the
    /// timer only when its whole seconds change.
    /// </summary>
    private static void Show()
    {
        foreach (var item in UnityEngine.Object.FindObjectsOfType<BasketEntity>())
        {
            if (itemsShown.Add(item))
            {
                Console.WriteLine("item passing: " + item.uiName.localizedText);
            }
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            string shown = text == ExampleScene.solveGui.timeText ? text.text.Split('.')[0] : text.text;
            if (text.enabled && shown != textsShown.GetValueOrDefault(text, string.Empty))
            {
                textsShown[text] = shown;
                Console.WriteLine(Describe(text.transform) + ": " + text.text.Replace("\n", " | ").TrimEnd(' ', '|'));
            }
        }
    }

    /// <summary>
    /// The object's name after its parent's, with the place of a queue button or slot.
    /// </summary>
    private static string Describe(Transform transform)
    {
        Transform parent = transform.parent;
        if (parent == null)
        {
            return transform.gameObject.name;
        }
        string place = parent.parent == ExampleScene.solveGui.panelQueue ? " " + (parent.GetSiblingIndex() + 1) : string.Empty;
        return parent.gameObject.name + place + "/" + transform.gameObject.name;
    }
}
