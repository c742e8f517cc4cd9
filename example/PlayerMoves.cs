// Stand-in for the Unity host's event system: passes the player's moves to the components
// through ExecuteEvents.
using System;
using Beldator.PlayIt;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class PlayerMoves
{
    /// <summary>
    /// Applies one move: `click NAME`, `click N`, `drag NAME N`, `drag N M`, `drag N panel` or
    /// `check`. Returns what the player is told, or null.
    /// </summary>
    public static string Apply(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "check")
        {
            return Click(ExampleScene.solveGui.checkButton.gameObject, "check");
        }
        if (words.Length == 2 && words[0] == "click")
        {
            return Click(Find(words[1]), words[1]);
        }
        if (words.Length == 3 && words[0] == "drag")
        {
            GameObject target = words[2] == "panel" ? ExampleScene.solveGui.panelEntities.gameObject : Find(words[2]);
            return Drag(Find(words[1]), target, words);
        }
        return words.Length == 0 ? null : "unknown move: " + line.Trim();
    }

    /// <summary>
    /// A number is a queue button or slot, counted from 1; else the panel button with that title.
    /// </summary>
    private static GameObject Find(string name)
    {
        Transform queue = ExampleScene.solveGui.panelQueue;
        if (int.TryParse(name, out int number))
        {
            return number >= 1 && number <= queue.childCount ? queue.GetChild(number - 1).gameObject : null;
        }
        Transform panel = ExampleScene.solveGui.panelEntities;
        for (int i = 0; i < panel.childCount; i++)
        {
            GameObject button = panel.GetChild(i).gameObject;
            if (button.activeInHierarchy && string.Equals(button.GetComponentInChildren<Text>().text, name, StringComparison.OrdinalIgnoreCase))
            {
                return button;
            }
        }
        return null;
    }

    private static string Click(GameObject target, string name)
    {
        if (target == null || !target.activeInHierarchy)
        {
            return "nothing named " + name + " on the screen";
        }
        var data = new PointerEventData();
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerEnterHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.pointerExitHandler);
        return null;
    }

    private static string Drag(GameObject source, GameObject target, string[] words)
    {
        if (source == null || target == null)
        {
            return "nothing named " + (source == null ? words[1] : words[2]) + " on the screen";
        }
        var data = new PointerEventData { pointerDrag = source };
        if (!ExecuteEvents.Execute(source, data, ExecuteEvents.beginDragHandler))
        {
            return words[1] + " can't be dragged now";
        }
        data.delta = target.transform.position - source.transform.position;
        ExecuteEvents.Execute(source, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(target, data, ExecuteEvents.dropHandler);
        ExecuteEvents.Execute(source, data, ExecuteEvents.endDragHandler);
        return null;
    }
}
