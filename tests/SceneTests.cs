using System;
using System.Collections.Generic;
using System.Linq;
using Beldator.PlayIt;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Goal = Beldator.PlayIt.BasketGameHandler.GoalEvaluation;

// the engine's state is global, as in Unity
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each way of playing, through the example's scene, frame loop and moves.
/// </summary>
public class SceneTests
{
    private static BasketGameHandler Handler => ExampleScene.handler;
    private static BasketGUI_Solve Gui => ExampleScene.solveGui;

    /// <summary>
    /// done is checked before every frame, so a condition already true runs no frame; at most 1000
    /// frames of Program.FrameLength run before the test fails.
    /// </summary>
    private static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; !done(); frame++)
        {
            Assert.True(frame < 1000, "timed out");
            EngineLoop.RunFrame(Program.FrameLength);
        }
    }

    private static void StartSolving(bool drag, Goal goal = Goal.CountOrPlace)
    {
        ExampleScene.Load(drag, goal);
        RunUntil(() => Handler.inputEnabled);
    }

    private static string Title(Transform panel, int index)
    {
        return panel.GetChild(index).GetComponentInChildren<Text>().text;
    }

    private static string Label(BasketEntity entity)
    {
        return entity.uiName.localizedText;
    }

    [Fact]
    public void PassPhase_CountsItemsPastTheThresholdAndHidesItsGui()
    {
        ExampleScene.Load(false, Goal.CountOrPlace);
        // items spawn at their template's place inside the generator, wherever it stands
        ExampleScene.generator.transform.localPosition = new Vector3(100, 0, 0);
        var spawnedAt = new List<float>();
        Handler.onItemGenerated += item => spawnedAt.Add(item.transform.localPosition.x);
        var counts = new List<string>();
        RunUntil(() =>
        {
            counts.Add(ExampleScene.passGui.stateText.text);
            return !ExampleScene.passGui.gameObject.activeSelf;
        });
        Assert.Equal(new[] { "Red_ball", "Blue_cube", "Green_star", "Yellow_duck", "Pink_heart", "Orange_car" },
            ExampleScene.generator.prefabs.Select(Label));
        // Blank texts are dropped and repeats merged, so shown is the sequence of distinct counts:
        // it must start at NumEntities, end at 0 and never rise.
        var shown = counts.Where(c => c != "").Select(int.Parse).Distinct().ToList();
        Assert.Equal(new[] { Handler.NumEntities, 0 }, new[] { shown.First(), shown.Last() });
        Assert.Equal(shown.OrderByDescending(n => n), shown);
        var items = UnityEngine.Object.FindObjectsOfType<BasketEntity>();
        Assert.All(items, item => Assert.True(item.transform.localPosition.x >= item.threshold));
        // FindObjectsOfType walks objects in creation order, so the items left in the scene must
        // match GeneratedEntities label for label.
        Assert.Equal(Handler.GeneratedEntities.Select(Label), items.Select(Label));
        // Every spawn logged local x −10 despite the generator's move to x 100, and there is one
        // entry per entity.
        Assert.Equal(Enumerable.Repeat(-10f, Handler.NumEntities), spawnedAt);
        Assert.Equal(Handler.maxTypesForGeneration, Handler.PrefabEntities.Count);
        Assert.All(Handler.GeneratedEntities, entity => Assert.Contains(entity, Handler.PrefabEntities));
    }

    [Fact]
    public void ClickQueue_FillsUpToNumEntitiesAndClosesGaps()
    {
        StartSolving(false);
        // Sorting by label gives a fixed order that does not depend on how PrefabEntities was
        // picked.
        var panel = Handler.PrefabEntities.OrderBy(Label).ToList();
        foreach (var entity in new[] { panel[0], panel[1], panel[0] })
        {
            PlayerMoves.Apply("click " + Label(entity));
        }
        // The queue is panel[0], panel[1], panel[0]; clicking slot 3 removes the third, then
        // clicking slot 1 removes the first, leaving panel[1] alone.
        PlayerMoves.Apply("click 3");
        Assert.Equal(new[] { panel[0], panel[1] }, Handler.SolvedEntities);
        PlayerMoves.Apply("click 1");
        Assert.Equal(new[] { panel[1] }, Handler.SolvedEntities);
        // The surviving button has moved up to the queue prefab's y, so a removal closes the gap.
        Assert.Equal(Gui.buttonPrefabQueue.transform.localPosition.y, Gui.panelQueue.GetChild(0).localPosition.y);
        Assert.Equal("1/10", Gui.stateText.text);
        // One item is already queued, so only nine of these ten clicks fit; the last is ignored
        // and the queue ends at NumEntities with one button per item.
        for (int i = 0; i < Handler.NumEntities; i++)
        {
            PlayerMoves.Apply("click " + Label(panel[2]));
        }
        Assert.Equal(Handler.NumEntities, Handler.SolvedEntities.Count);
        Assert.Equal(Handler.NumEntities, Gui.panelQueue.childCount);
        Assert.Equal("10/10", Gui.stateText.text);
    }

    [Fact]
    public void DragSlots_PlaceReplaceSwapAndErase()
    {
        ExampleScene.Load(true, Goal.CountOrPlace);
        RunUntil(() => Gui.panelEntities.childCount > 0);
        string a = Title(Gui.panelEntities, 0), b = Title(Gui.panelEntities, 1);
        // Before inputEnabled a drag is refused with this message and changes nothing.
        Assert.Equal(a + " can't be dragged now", PlayerMoves.Apply("drag " + a + " panel"));
        RunUntil(() => Handler.inputEnabled);
        PlayerMoves.Apply("drag " + a + " 1");
        // Placing an entity hides its panel button; replacing it in slot 1 with b shows a's button
        // again and hides b's.
        Assert.False(Gui.panelEntities.GetChild(0).gameObject.activeSelf);
        PlayerMoves.Apply("drag " + b + " 1");
        Assert.True(Gui.panelEntities.GetChild(0).gameObject.activeSelf);
        Assert.False(Gui.panelEntities.GetChild(1).gameObject.activeSelf);
        PlayerMoves.Apply("drag " + a + " 2");
        // Slot 1 holds b and slot 2 holds a, so 2 of the 5 slots are filled.
        Assert.Equal("2/5", Gui.stateText.text);
        PlayerMoves.Apply("drag 1 2");
        // Swapping slots 1 and 2 puts a first.
        Assert.Equal(new[] { a, b }, new[] { Title(Gui.panelQueue, 0), Title(Gui.panelQueue, 1) });
        PlayerMoves.Apply("drag 1 panel");
        // Dragging slot 1 back to the panel empties it, leaves null in that slot rather than
        // shortening the list, and shows a's panel button again.
        Assert.Equal("", Title(Gui.panelQueue, 0));
        Assert.Null(Handler.SolvedEntities[0]);
        Assert.True(Gui.panelEntities.GetChild(0).gameObject.activeSelf);
        Assert.Equal("1/5", Gui.stateText.text);
    }

    [Fact]
    public void CheckButton_DecidesTheRound()
    {
        StartSolving(false);
        foreach (var entity in Handler.GeneratedEntities)
        {
            PlayerMoves.Apply("click " + Label(entity));
        }
        PlayerMoves.Apply("check");
        Assert.Equal("WON!", Gui.stateText.text);
        // All ten items in place score 10 × 20 = 200, plus the whole seconds left on the timer.
        Assert.Equal(200 + Mathf.FloorToInt(Handler.Timer), Handler.NumPoints);
        Assert.Equal("Points: " + Handler.NumPoints, Gui.pointText.text);
        Assert.StartsWith("200\n0\n0\n", Gui.evalText.text);
        // Slot 10, the last one, shows its result as text.
        Assert.Equal("CorrectPlace", Gui.panelQueue.GetChild(9).GetComponent<BasketGUI_Item>().resultText.text);

        StartSolving(false, Goal.CountAndPlace);
        // A reversed order can still leave an item in its place where one type sits at mirrored
        // positions, so only a loss and a count below NumEntities are asserted.
        foreach (var entity in Enumerable.Reverse(Handler.GeneratedEntities))
        {
            PlayerMoves.Apply("click " + Label(entity));
        }
        PlayerMoves.Apply("check");
        Assert.True(Handler.NumEntitiesSolved < Handler.NumEntities);
        Assert.Equal("LOST! [" + Handler.NumEntitiesSolved + "/10]", Gui.stateText.text);
    }

    [Fact]
    public void Timer_DecidesTheRoundWhenNobodyChecks()
    {
        StartSolving(false);
        // With nothing queued the timer runs down to exactly 0 and the round is lost with no item
        // solved.
        RunUntil(() => !Handler.inputEnabled);
        Assert.Equal(0, Handler.Timer);
        Assert.Equal("LOST! [0/10]", Gui.stateText.text);
    }

    [Fact]
    public void Restart_BuildsTheSceneAgainAndStartsANewRound()
    {
        StartSolving(true);
        var first = Handler;
        int rounds = ExampleScene.roundsStarted;
        PlayerMoves.Apply("check");
        // Checking with every slot empty ends the round; this waits until a new round has begun.
        RunUntil(() => ExampleScene.roundsStarted > rounds);
        // first == null uses Object's overloaded ==, which is true for a destroyed object where
        // Assert.Null would see a live reference; NotSame confirms a new handler.
        Assert.True(first == null);
        Assert.NotSame(first, Handler);
        // Waits until the new round has spawned items again.
        RunUntil(() => UnityEngine.Object.FindObjectsOfType<BasketEntity>().Length > 0);
    }
}
