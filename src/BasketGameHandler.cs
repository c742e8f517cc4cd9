/*
 * Runs one round of the basket game. Each call to StepGame counts one entity past a threshold.
 * After the last entity, the solve screen is scheduled after startDelay and the solve phase after
 * startDelay plus solveDelay. During the solve phase, Update counts the timer down from solveTime
 * and evaluates the answer once it falls below zero. EvaluateSolving compares the GUI-filled
 * SolvedEntities with the generator's GeneratedEntities using one of three rules, filling per-slot
 * SolvedResults and NumPoints. It then wins or fails the game, and both outcomes schedule a
 * restart after restartDelay.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Beldator.PlayIt
{
public class BasketGameHandler : GameHandlerBase
{
    /// <summary>
    /// Count compares only how many of each type were named. CountAndPlace requires the same entity
    /// at the same index. CountOrPlace gives points for a right place, a right type or a wrong
    /// entry, and wins on any positive score.
    /// </summary>
    public enum GoalEvaluation
    {
        Count, CountAndPlace, CountOrPlace
    }

    /* events */

    public event EmptyEvent onGameStep;
    public event EmptyEvent onEndStep;
    public event EmptyEvent onShowSolve;
    public event EmptyEvent onBeginSolve;
    public event EntityEvent onItemGenerated;
    public event EmptyEvent onGameIntroEnded;
    
    /* public and serialized members */

    [SerializeField] public float startDelay = 3f;
    [SerializeField] public float solveDelay = 4f;
    [SerializeField] public float restartDelay = 15f;
    /// <summary>
    /// The generator keeps at most this many randomly chosen prefab types for a level.
    /// </summary>
    [SerializeField] public int maxTypesForGeneration = 5;
    /// <summary>
    /// When set, the generator drops a type after using it once, so the level can draw each type
    /// only once.
    /// </summary>
    [SerializeField] public bool oneOfTypeOnly = false;

    [SerializeField] private int numEntities = 10;
    [SerializeField] private float speedMult = 1f;
    [SerializeField] private float solveTime = 15f;

    // point calculating
    [SerializeField] public int pointsPerCorrectPlacedItem = 20;
    [SerializeField] public int pointsPerCorrectTypeItem = 15;
    [SerializeField] public int pointsPerWrongItem = -5;
    [SerializeField] public bool emptyIsWrong = false;

    /// <summary>
    /// Starting result of every slot. With emptyIsWrong, all slots start as Wrong, and the
    /// CountOrPlace type search looks for slots still at that value.
    /// </summary>
    public BasketItemResult EmptyResult
    {
        get {
            return emptyIsWrong ? BasketItemResult.Wrong : BasketItemResult.Empty;
        }
    }

    public int NumEntities
    {
        get { return numEntities; }
    }

    public float SpeedMult
    {
        get { return speedMult; }
    }

    public int NumEntitiesLeft
    {
        get { return numEntitiesLeft; }
    }

    /// <summary>
    /// True only between BeginSolve and EvaluateSolving.
    /// </summary>
    public bool inputEnabled
    {
        get { return solvePhase; }
    }

    public int NumEntitiesSolved
    {
        get { return numEntitiesSolved; }
    }

    public List<BasketEntity> GeneratedEntities
    {
        get { return generatedEntities; }
        set { generatedEntities = value; }
    }

    public List<BasketEntity> SolvedEntities
    {
        get { return solvedEntities; }
        set { solvedEntities = value; }
    }

    public List<BasketEntity> PrefabEntities
    {
        get { return prefabEntities; }
        set { prefabEntities = value; }
    }

    public override int NumPoints
    {
        get { return numPoints; }
    }

    public List<BasketItemResult> SolvedResults
    => solvedResults;

    public float SolveTime
    {
        get
        {
            return solveTime;
        }
    }

    /* fields */

    private int numEntitiesLeft;
    private int numEntitiesSolved;
    private int numPoints;

    private List<BasketEntity> prefabEntities = new List<BasketEntity>();
    private List<BasketEntity> generatedEntities = new List<BasketEntity>();
    private List<BasketEntity> solvedEntities = new List<BasketEntity>();
    private List<BasketItemResult> solvedResults = new List<BasketItemResult>();

    private bool solvePhase = false;

    [SerializeField]
    public GoalEvaluation evaluationType;

    /* methods */
    protected void Start()
    {
        // The timer starts at the full solve time, and the remaining-entity counter starts at
        // NumEntities.
        timer = solveTime;
        numEntitiesLeft = NumEntities;
    }

    protected void Update()
    {
        if (solvePhase)
        {
            timer -= Time.deltaTime;
            if (timer < 0)
            {
            // Clamping to zero means the floored time bonus is 0. EvaluateSolving clears
            // solvePhase, so evaluation runs only once.
            timer = 0;
                EvaluateSolving();
            }
        }
    }
    
    /// <summary>
    /// onGameStep and onEndStep are invoked without a null check, so each needs a subscriber before
    /// the first entity reaches its threshold.
    /// </summary>
    public virtual void StepGame()
    {
        // an entity passed from left to right
        numEntitiesLeft = numEntitiesLeft - 1;
        
        // notifies GUI for updating item counter
        onGameStep.Invoke();
        if (NumEntitiesLeft <= 0)
        {
                    // notifies GUI which must disappear
            onEndStep.Invoke();
        }

        if (NumEntitiesLeft <= 0)
        {
            BeginSolveDelayed();
        }
    }

    /// <summary>
    /// Disables generator and let player solve level.
    /// </summary>
    protected void BeginSolveDelayed()
    {        
        // delay solve phase for goal visibility time
        Debug.Log("SOLVE (show) in " + startDelay.ToString("F0") + "s");
        StartCoroutine(DelayMethod(this.onShowSolve, startDelay));

        Debug.Log("SOLVE (start) in " + (startDelay + solveDelay).ToString("F0") + "s");
        // The solve phase starts solveDelay seconds after the solve screen is shown.
        StartCoroutine(DelayMethod(BeginSolve, startDelay + solveDelay));
    }

    public virtual void BeginSolve()
    {
        // Subscribers run before solvePhase is set, so inside them inputEnabled is still false.
        onBeginSolve.Invoke();
        this.solvePhase = true;
        // remaining item counter not needed anymore
        this.numEntitiesLeft = 0;
    }

    public override void WinGame()
    {
        base.WinGame();
        
        // start next game after waiting some time
        StartCoroutine(DelayRestart(restartDelay));
    }

    public override void GameFailed()
    {
        base.GameFailed();
        
        // start next game after waiting some time
        StartCoroutine(DelayRestart(restartDelay));
    }

    public override void StartGame()
    {
        Debug.Log("START in " + startDelay.ToString("F0") + "s");
        // The base start, and with it onGameStarted and level generation, is delayed by
        // startDelay.
        StartCoroutine(DelayMethod(base.StartGame, startDelay));
    }

    public void EvaluateSolving()
    {
        // Clearing the flag first stops Update from counting the timer down again.
        solvePhase = false;
        // Must run before the evaluators, because they write into SolvedResults by index.
        InitSolvedResults();
        
        bool success = false;
        // An unset evaluationType is Count, the first enum member.
        switch (evaluationType)
        {
            case GoalEvaluation.CountAndPlace:
                success = EvaluateCountAndPlace();
                break;
            case GoalEvaluation.Count:
                success = EvaluateCount();
                break;
            case GoalEvaluation.CountOrPlace:
                success = EvaluateCountOrPlace();
                break;
        }
        if (success)
        {
            // success
            WinGame();
        }
        else
        {
            // failure
            GameFailed();
        }
    }

    private void InitSolvedResults()
    {
        // One result per slot, including null slots.
        this.solvedResults = new List<BasketItemResult>(solvedEntities.Count);
        for (int i = 0; i < solvedEntities.Count; i++)
        {
            this.solvedResults.Add(this.EmptyResult);
        }
    }

    private bool EvaluateCount()
    {
        // Per-type matches are capped by the generated count. For generated {A:3, B:2} and solved
        // {A:4, B:1}, this gives 3 + 1 = 4, and points are 4 × 15 plus the floored remaining time.
        var genDict = CollectEntities(generatedEntities);
        var solDict = CollectEntities(solvedEntities);

        // count occurences
        numEntitiesSolved = 0;
        foreach (var key in genDict.Keys)
        {
            numEntitiesSolved += Mathf.Min(
                solDict.ContainsKey(key) ? solDict[key] : 0,
                genDict[key]);
        }
        

        this.numPoints = numEntitiesSolved * this.pointsPerCorrectTypeItem
            + Mathf.FloorToInt(this.timer);
        // mark correct places
        List<BasketEntity> tmpGenerated = new List<BasketEntity>();
        tmpGenerated.AddRange(this.generatedEntities);
        // Each solved entry still found in the remaining copy of the generated list is marked
        // CorrectPlace whatever its index. Taking it out of the copy means extra copies of a type
        // stay unmarked.
        for (int i = 0; i < solvedEntities.Count; i++)
        {
            if (tmpGenerated.Contains(solvedEntities[i]))
            {
                solvedResults[i] = BasketItemResult.CorrectPlace;
                tmpGenerated.Remove(solvedEntities[i]);
            }
        }
        return numEntitiesSolved == numEntities;
    }

    /// <summary>
    /// Counts entities by reference. GeneratedEntities holds prefab references and the panel is
    /// built from the same PrefabEntities, so identical types compare equal.
    /// </summary>
    private Dictionary<BasketEntity, int> CollectEntities(List<BasketEntity> list)
    {
        var result = new Dictionary<BasketEntity, int>();
        // empty drag slots (null) hold no type
        foreach (var item in list.Where(x => x != null))
        {
            if (result.ContainsKey(item))
            {
                result[item]++;
            }
            else
            {
                result[item] = 1;
            }
        }
        return result;
    }

    private bool EvaluateCountAndPlace()
    {
        // count solve matches
        numEntitiesSolved = 0;
        // Positions past the shorter list are never compared. For generated [A, B, C] and solved
        // [A, C, C], only index 0 and index 2 match, so 2 × 20 plus time.
        int numChecks = Mathf.Min(GeneratedEntities.Count, SolvedEntities.Count);
        for (int i = 0; i < numChecks; i++)
        {
            if (GeneratedEntities[i] == SolvedEntities[i])
            {
                numEntitiesSolved++;
                this.solvedResults[i] = BasketItemResult.CorrectPlace;
            }
        }
        this.numPoints = numEntitiesSolved * this.pointsPerCorrectPlacedItem
            + Mathf.FloorToInt(this.timer);

        return numEntitiesSolved == numEntities;
    }

    private bool EvaluateCountOrPlace()
    {
        // count solve matches
        numEntitiesSolved = 0;
        numPoints = 0;

        List<BasketEntity> generationList = new List<BasketEntity>();
        generationList.AddRange(generatedEntities);
        List<BasketEntity> solvedList = new List<BasketEntity>();
        solvedList.AddRange(solvedEntities);

        // rating of correct places
        int numChecks = Mathf.Min(generationList.Count, solvedList.Count);
        // Walking backwards means RemoveAt(i) never shifts a lower index, so i is still the
        // original slot when it is written to solvedResults.
        for (int i = numChecks - 1; i >= 0; i--)
        {
            if (generationList[i] == solvedList[i])
            {
                numEntitiesSolved++;
                numPoints += pointsPerCorrectPlacedItem;
                generationList.RemoveAt(i);
                solvedList.RemoveAt(i);
                this.solvedResults[i] = BasketItemResult.CorrectPlace;
            }
        }

        // rating of correct entities
        numChecks = Mathf.Min(generationList.Count, solvedList.Count);
        // After the first pass, the working lists no longer line up with slot positions. So the
        // CorrectType mark goes to the first slot in solvedEntities that holds this entity and
        // still has the starting result.
        for (int i = numChecks - 1; i >= 0; i--)
        {
            if (generationList.Contains(solvedList[i]))
            {
                numPoints += pointsPerCorrectTypeItem;
                generationList.Remove(solvedList[i]);
                for (int j = 0; j < this.solvedEntities.Count; j++)
                {
                    if (this.solvedEntities[j] == solvedList[i]
                        && this.solvedResults[j] == this.EmptyResult)
                    {
                        this.solvedResults[j] = BasketItemResult.CorrectType;
                        break;
                    }
                }
                solvedList.RemoveAt(i);
            }
        }

        if (this.emptyIsWrong)
        {
            // Every solved entry left over, null slots included, costs the wrong-item points;
            // those slots already start as Wrong.
            numPoints += (pointsPerWrongItem * solvedList.Count);
        }
        else
        {
            // Only non-null slots left unmatched become Wrong and cost points; null slots stay
            // Empty and earn nothing.
            for (int i = 0; i < solvedResults.Count; i++)
            {
                if (this.solvedResults[i] == BasketItemResult.Empty
                && this.solvedEntities[i] != null)
                {
                    solvedResults[i] = BasketItemResult.Wrong;
                    numPoints += pointsPerWrongItem;
                }
            }
        }
        
        // For example, 2 right places (40), 1 right type (15) and 3 wrong entries (-15) give 40;
        // with 7.8 s left the score is 47, which is a win.
        if (numPoints > 0) 
        {
            // time will be converted to game points with 1:1
            this.numPoints += Mathf.FloorToInt(this.timer);
        }
        
        // A score of zero or below is stored as 0 and counts as a loss.
        numPoints = Mathf.Max(0, numPoints);
        
        // any positive score counts as success
        return numPoints > 0; 
    }

    public void ItemWasGenerated(BasketEntity ent)
    {
        // Receives the spawned instance, not the prefab reference; it needs a subscriber, because
        // there is no null check.
        onItemGenerated.Invoke(ent);
    }
    
    public void GameIntroEnded()
    {
        if (onGameIntroEnded != null)
        {
            onGameIntroEnded.Invoke();
        }
    }
}
}
