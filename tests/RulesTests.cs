/*
 * Checks BasketGameHandler's scoring for each goal by filling a handler's generated and solved
 * lists directly and calling EvaluateSolving once, with no scene or frame loop, plus
 * LocalizationText's choice of entry. Items of one type are the same BasketEntity instance
 * repeated. The asserted totals work out to 20 per item in its place, 15 per item matched only by
 * type and, under CountOrPlace, 5 off per wrong item.
 */
using System.Collections.Generic;
using System.Reflection;
using Beldator.PlayIt;
using UnityEngine;
using Xunit;
using Goal = Beldator.PlayIt.BasketGameHandler.GoalEvaluation;

public class RulesTests
{
    /// <summary>
    /// xUnit builds a new RulesTests for each test, so every test gets four fresh entities, each on
    /// its own GameObject.
    /// </summary>
    private readonly BasketEntity A = Entity(), B = Entity(), C = Entity(), D = Entity();

    private static BasketEntity Entity()
    {
        return new GameObject().AddComponent<BasketEntity>();
    }

    /// <summary>
    /// Scores solved against generated, with numEntities set to the generated count; no time is left.
    /// </summary>
    private static (bool won, BasketGameHandler handler) Evaluate(Goal goal, BasketEntity[] generated, BasketEntity[] solved, bool emptyIsWrong = false)
    {
        var handler = new GameObject().AddComponent<BasketGameHandler>();
        // GetField finds only a non-public field of exactly this name, so a rename gives null and
        // SetValue then throws.
        typeof(BasketGameHandler).GetField("numEntities", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(handler, generated.Length);
        handler.evaluationType = goal;
        handler.emptyIsWrong = emptyIsWrong;
        handler.GeneratedEntities = new List<BasketEntity>(generated);
        handler.SolvedEntities = new List<BasketEntity>(solved);
        bool won = false;
        // won only records a call made during EvaluateSolving, since it is read straight after
        // that call returns.
        handler.onGameWon += () => won = true;
        handler.EvaluateSolving();
        return (won, handler);
    }

    [Fact]
    public void Count_MatchesTypesInAnyOrder()
    {
        var (won, handler) = Evaluate(Goal.Count, new[] { A, A, B }, new[] { B, A, A });
        Assert.True(won);
        // Three matches at 15 each give 45.
        Assert.Equal(45, handler.NumPoints);
        // each type counts at most as often as it passed; an empty drag slot counts for nothing
        (won, handler) = Evaluate(Goal.Count, new[] { A, A, B }, new[] { A, B, B, null });
        Assert.False(won);
        Assert.Equal(2, handler.NumEntitiesSolved);
        Assert.Equal(30, handler.NumPoints);
    }

    [Fact]
    public void CountAndPlace_NeedsEveryItemInItsPlace()
    {
        Assert.True(Evaluate(Goal.CountAndPlace, new[] { A, B, C }, new[] { A, B, C }).won);
        var (won, handler) = Evaluate(Goal.CountAndPlace, new[] { A, B, C }, new[] { A, C, B });
        Assert.False(won);
        Assert.Equal(20, handler.NumPoints);
        // Only A sits in its slot (20); C and B are right types in wrong places, which this goal
        // marks Empty and scores at nothing.
        Assert.Equal(new[] { BasketItemResult.CorrectPlace, BasketItemResult.Empty, BasketItemResult.Empty }, handler.SolvedResults);
    }

    [Fact]
    public void CountOrPlace_MarksPlaceTypeAndWrong()
    {
        var (won, handler) = Evaluate(Goal.CountOrPlace, new[] { A, B, C }, new[] { A, C, D });
        Assert.True(won);
        // A in place gives 20, C (a type that passed, in B's slot) gives 15, D (never passed)
        // takes 5 off, and the round still counts as won.
        Assert.Equal(20 + 15 - 5, handler.NumPoints);
        Assert.Equal(new[] { BasketItemResult.CorrectPlace, BasketItemResult.CorrectType, BasketItemResult.Wrong }, handler.SolvedResults);
        // an empty slot is wrong only with emptyIsWrong
        handler = Evaluate(Goal.CountOrPlace, new[] { A, B, C }, new[] { A, C, null }).handler;
        // A null slot is Empty and costs nothing: 20 + 15 = 35.
        Assert.Equal(35, handler.NumPoints);
        Assert.Equal(new[] { BasketItemResult.CorrectPlace, BasketItemResult.CorrectType, BasketItemResult.Empty }, handler.SolvedResults);
        handler = Evaluate(Goal.CountOrPlace, new[] { A, B, C }, new[] { A, C, null }, true).handler;
        // With emptyIsWrong the null slot becomes Wrong: 35 − 5 = 30.
        Assert.Equal(30, handler.NumPoints);
        Assert.Equal(new[] { BasketItemResult.CorrectPlace, BasketItemResult.CorrectType, BasketItemResult.Wrong }, handler.SolvedResults);
    }

    [Fact]
    public void CountOrPlace_FloorsAtZeroAndFails()
    {
        var (won, handler) = Evaluate(Goal.CountOrPlace, new[] { A, B }, new[] { C, D });
        Assert.False(won);
        // Two wrong items make −10, which ends as 0 points and a lost round.
        Assert.Equal(0, handler.NumPoints);
    }

    [Fact]
    public void LocalizationText_FallsBackToFirstEntryThenEmpty()
    {
        var text = new LocalizationText();
        // With no entries the text is empty.
        Assert.Equal(string.Empty, text.localizedText);
        text.localizations.Add(new LocalizationText.Localization { text = "Ball", type = LocalizationType.GER });
        // A sole German entry is used as the fallback.
        Assert.Equal("Ball", text.localizedText);
        text.localizations.Add(new LocalizationText.Localization { text = "ball", type = LocalizationType.ENG });
        // Once an English entry exists it is chosen, so these runs select ENG.
        Assert.Equal("ball", text.localizedText);
    }
}
