/*
 * Runs the solve-phase screen of the basket game. When the handler raises onShowSolve, it builds a
 * panel with one button per available entity type. Clicking one of those buttons adds a queue
 * button with the same entity and appends that entity to handler.SolvedEntities, so queue button i
 * always matches SolvedEntities[i]. Clicking a queue button removes it from both lists and lays
 * out the rest again. The handler's onBeginSolve, onGameWon and onGameFailed events switch buttons
 * on and off. After the round, the per-slot results the handler computed are shown on the queue
 * buttons, along with a breakdown of the points.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Beldator.PlayIt
{
public class BasketGUI_Solve : GUIBase<BasketGameHandler>
{
    [SerializeField] public Text timeText;

    [SerializeField] public Text evalText;

    [SerializeField] public Text pointDetailText;

    [SerializeField] public Text pointText;    

    [SerializeField] public Button buttonPrefabQueue;

    [SerializeField] public Button buttonPrefabEntities;

    [SerializeField] public RectTransform panelEntities;

    [SerializeField] public RectTransform panelQueue;

    /// <summary>
    /// Grid step between panel buttons: x is the step from one column to the next, and y is the
    /// step from one row to the next, applied downward because the layout negates it.
    /// </summary>
    [SerializeField] public Vector2 buttonOffsetEntities = new Vector2(150, 40);

    [SerializeField] public Vector2 buttonOffsetQueue = new Vector2(150, 40);

    [SerializeField] public bool shuffleEntities = false;

    [SerializeField] public bool columnSortEntities = true;

    /// <summary>
    /// Used only when columnSortEntities is set: after this many buttons the layout moves on to the
    /// next column. It must not be zero, because it is used as an integer divisor.
    /// </summary>
    [SerializeField] public int columnMaxButtonsEntities = 10;

    /// <summary>
    /// Row width for the entity panel when columnSortEntities is false; it must not be zero either.
    /// </summary>
    [SerializeField] public int rowMaxButtonsEntities = 2;

    /// <summary>
    /// Number of queue buttons per row before the next row starts; also used by RepositionButtons,
    /// so both layouts stay the same.
    /// </summary>
    [SerializeField] public int rowMaxButtonsQueue = 1;

    [SerializeField] public int rotateAngleEntities = 0;

    [SerializeField] public Color interactColor;
    [SerializeField] public Color passiveColor;
    [SerializeField] public bool preferTextToImage = true;
    [SerializeField] public Button checkButton;

    /// <summary>
    /// Only entry 4 is read here, as the label in front of the final point total, so the list needs
    /// at least five entries.
    /// </summary>
    [SerializeField] public List<LocalizationText> solveTexts;

    /// <summary>
    /// Queue buttons in answer order; index i also addresses handler.SolvedEntities[i] and
    /// handler.SolvedResults[i].
    /// </summary>
    protected List<BasketGUI_Item> solveButtons = new List<BasketGUI_Item>();
    /// <summary>
    /// Buttons of the available-types panel, filled once by InitPrefabPanel; ActivateButtons
    /// enables these.
    /// </summary>
    protected List<BasketGUI_Item> prefabButtons = new List<BasketGUI_Item>();

    void Update()
    {
        // show solve timer
        if (handler.inputEnabled)
        {
            // Timer counts down during the solve phase; "f2" gives two decimals, e.g. 12.34s.
            timeText.text = handler.Timer.ToString("f2") + "s";
        }
    }

    protected virtual void UpdateStateText()
    {
        // Filled slots against required slots, e.g. "3/10"; the drag variant overrides this to
        // skip empty slots.
        stateText.text = handler.SolvedEntities.Count + "/" + handler.NumEntities;
    }

    protected override void Start()
    {
        base.Start();
        
        // Both handlers run on the same onShowSolve event, in this order: the panel becomes
        // visible, then its buttons are built.
        handler.onShowSolve += ToggleVisibility;
        handler.onShowSolve += InitPrefabPanel;
        handler.onBeginSolve += this.ActivateButtons;
        handler.onGameFailed += this.DeactivateButtons;
        handler.onGameWon += this.DeactivateButtons;
        ToggleVisibility();
        UpdateStateText();
    }

    protected override void OnGameFailed()
    {
        // update texts
        stateText.text = "LOST! [" + handler.NumEntitiesSolved + "/" + handler.NumEntities + "]";
        // Reads handler.SolvedResults, which EvaluateSolving fills before it calls WinGame or
        // GameFailed.
        UpdateResultsVisualization();
        UpdatePoints();
    }

    protected override void OnGameWin()
    {
        // update texts
        base.OnGameWin();
        UpdateResultsVisualization();
        UpdatePoints();
    }
    /// <summary>
    /// Writes one line per slot with the points that slot earned, then per-category totals. With
    /// the default 20/15/-5 points and results of 3 CorrectPlace, 2 CorrectType and 1 Wrong,
    /// evalText becomes "60\n30\n-5", plus the time line if the score is positive.
    /// </summary>
    protected void UpdatePoints()
    {
        pointText.gameObject.SetActive(true);
        evalText.gameObject.SetActive(true);
        pointDetailText.gameObject.SetActive(true);
    
        pointDetailText.text = string.Empty;
        var numPlace = 0;
        var numType = 0;
        var numWrong = 0;
        foreach (var result in handler.SolvedResults)
        {
            if (result == BasketItemResult.CorrectPlace)
            {
                pointDetailText.text += handler.pointsPerCorrectPlacedItem.ToString() + "\n";
                numPlace++;
            }
            else if (result == BasketItemResult.CorrectType)
            {
                pointDetailText.text += handler.pointsPerCorrectTypeItem.ToString() + "\n";
                numType++;
            }
            else if (result == BasketItemResult.Wrong)
            {
                pointDetailText.text += handler.pointsPerWrongItem.ToString() + "\n";
                numWrong++;
            }
            else
            {
                // Any other result (an empty slot) earns nothing.
                pointDetailText.text += "0\n";
            }
        }
        
        evalText.text = (numPlace * handler.pointsPerCorrectPlacedItem).ToString();
        evalText.text += "\n" + (numType * handler.pointsPerCorrectTypeItem).ToString();
        evalText.text += "\n" + (numWrong * handler.pointsPerWrongItem).ToString();
        
        // Matches the handler, which adds the floored remaining time only when the score is
        // positive.
        if (handler.NumPoints > 0)
        {
            evalText.text += "\n" + handler.Timer.ToString("F1") + "s";
        }
        
        pointText.text = solveTexts[4].localizedText + ": " + handler.NumPoints;    
    }

    /// <summary>
    /// Paints each queue button with its slot's result. For a CorrectType slot it also passes the
    /// first index in GeneratedEntities that holds the same entity. For example, if slot 2 holds
    /// entity A and GeneratedEntities starts [B, A, ...], the button gets 1.
    /// </summary>
    protected void UpdateResultsVisualization()
    {
        for (int i = 0; i < solveButtons.Count; i++) {
            // update each button result
            solveButtons[i].UpdateResult(handler.SolvedResults[i]);
            // for correct type results, display the correct item index
            if (handler.SolvedResults[i] == BasketItemResult.CorrectType)
            {
                for (int j = 0; j < handler.GeneratedEntities.Count; j++)
                {
                    if (handler.GeneratedEntities[j] == handler.SolvedEntities[i])
                    {
                        solveButtons[i].UpdateResultCorrectPlaceText(j);
                        break;
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Runs on each onShowSolve. The panel is either shuffled by sorting on random keys or sorted
    /// alphabetically by localized name, and both the order and the rotations use the same Random
    /// instance.
    /// </summary>
    protected void InitPrefabPanel()
    {
        // generate prefab entities for panel
        System.Random randomizer = new System.Random();
        List<BasketEntity> orderedList;
        if (shuffleEntities)
        {
            orderedList = handler.PrefabEntities.OrderBy(x => randomizer.Next()).ToList();
        }
        else
        {
            orderedList = handler.PrefabEntities.OrderBy(x => x.uiName.localizedText).ToList();
        }

        for (int i = 0; i < orderedList.Count; i++)
        {
            // Column layout with max 10: i = 12 lands at column 1, row 2, giving (150, -80) with
            // the default offset. Row layout with max 2: i = 5 lands at (150, -80).
            var ent = CreateButton(
                buttonPrefabEntities, orderedList[i], panelEntities,
                columnSortEntities ? 
                    CalculateButtonPositionColumn(i, columnMaxButtonsEntities, buttonOffsetEntities) : 
                    CalculateButtonPosition(i, rowMaxButtonsEntities, buttonOffsetEntities)
                );
            Image img = ent.GetComponent<Image>();
            // Next(-a, a) excludes the upper bound, so an angle of 5 gives whole degrees from -5
            // to 4. Buttons without an Image are not rotated.
            if (img && rotateAngleEntities != 0)
            {
                // random rotation over Z-axis
                img.rectTransform.localRotation = Quaternion.AngleAxis(
                    randomizer.Next(-rotateAngleEntities, rotateAngleEntities), 
                    Vector3.forward);
            }
            prefabButtons.Add(ent);
        }
    }

    /// <summary>
    /// Every created button reacts to the three phase events. Its click action depends on its
    /// parent: a panel button adds its entity to the queue, and a queue button removes itself.
    /// </summary>
    protected virtual BasketGUI_Item CreateButton(Button prefab, BasketEntity ent, RectTransform parent, Vector3 position)
    {
        Button button = InstantiateButtonAsChild(prefab, parent, position);
        UpdateButtonFromEntity(button, ent);

        var comp = button.GetComponent<BasketButton>();
        comp.entity = ent;

        // respond to phase change
        handler.onBeginSolve += comp.ToggleInteractable;
        handler.onGameFailed += comp.ToggleInteractable;
        handler.onGameWon += comp.ToggleInteractable;
        
        // respond to clicks
        if (parent == panelEntities)
        {
            comp.onClicked += this.CloneButton;
        }
        else
        {
            comp.onClicked += this.RemoveButton;
        }
        
        return comp;
    }

    protected Button InstantiateButtonAsChild(Button prefab, RectTransform parent, Vector3 position)
    {
        // With worldPositionStays false, the clone keeps the prefab's local position inside the
        // new parent, and the grid offset is added on top of it.
        Button button = GameObject.Instantiate<Button>(prefab);
        button.gameObject.SetActive(true);
        button.transform.SetParent(parent, false);
        button.transform.localPosition += position;
        return button;
    }

    protected virtual void UpdateButtonFromEntity(Button button, BasketEntity entity)
    {
        if (preferTextToImage)
        {
            Text title = button.GetComponentInChildren<Text>();
            // A null entity leaves an empty title; the colour shows whether input is enabled at
            // the time the button is built.
            title.text = entity ? entity.uiName.localizedText : string.Empty;
            title.color = handler.inputEnabled ? interactColor : passiveColor;
        }
        else
        {
            // With no entity, the override falls back to the button's own sprite.
            button.image.overrideSprite = entity ? entity.uiTex : button.image.sprite;
        }
    }

    /// <summary>
    /// Only accepts clicks while the queue is shorter than NumEntities; extra clicks are ignored.
    /// The new button's grid index is the queue length before it is added.
    /// </summary>
    public void CloneButton(BasketButton button)
    {
        if (handler.SolvedEntities.Count < handler.NumEntities)
        {
            // create a new button in queue with same entity data
            solveButtons.Add(CreateButton(
                buttonPrefabQueue,
                button.entity,
                panelQueue,
                CalculateButtonPosition(solveButtons.Count, rowMaxButtonsQueue, buttonOffsetQueue)));
            handler.SolvedEntities.Add(button.entity);
            UpdateStateText();
        }
    }

    public void RemoveButton(BasketButton button)
    {
        // remove button from queue
        handler.SolvedEntities.RemoveAt(solveButtons.IndexOf(button));
        solveButtons.Remove(button);
        Destroy(button.gameObject);
        // Closes the gap left by the removed button, so the later buttons move back one cell.
        RepositionButtons();
        UpdateStateText();
    }

    /// <summary>
    /// Row-major layout: index 7 with 3 per row gives column 1 and row 2, i.e. (x, -2y).
    /// </summary>
    protected Vector3 CalculateButtonPosition(int index, int maxInRow, Vector2 buttonOffset)
    {
        return new Vector3(
            (index % maxInRow) * buttonOffset.x,
            (-(index / maxInRow)) * buttonOffset.y,
            0);
    }

    /// <summary>
    /// Column-major layout: index 7 with 3 per column gives column 2 and row 1, i.e. (2x, -y).
    /// </summary>
    protected Vector3 CalculateButtonPositionColumn(int index, int maxInColumn, Vector2 buttonOffset)
    {
        return new Vector3(
            (index / maxInColumn) * buttonOffset.x,
            (-(index % maxInColumn)) * buttonOffset.y,
            0);
    }

    protected void RepositionButtons()
    {
        for (int i = 0; i < solveButtons.Count; i++)
        {
            // position in panel + relative offset by prefab object (otherwise first button is wrongly positioned)
            solveButtons[i].transform.localPosition =
            buttonPrefabQueue.transform.localPosition + 
            CalculateButtonPosition(i, rowMaxButtonsQueue, buttonOffsetQueue);
        }
    }

    protected void ActivateButtons()
    {
        // Enables the panel buttons and the check button; queue buttons are not included in this
        // list.
        ToggleButtons(true, prefabButtons);
        this.checkButton.interactable = true;
    }

    protected void DeactivateButtons()
    {
        // Disables the queue buttons and hides the check button completely, rather than only
        // making it non-interactable.
        ToggleButtons(false, this.solveButtons);
        this.checkButton.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Each button must have a Text child and a DragComponent, because both are used without a null
    /// check; any number of HoverComponents is handled.
    /// </summary>
    protected void ToggleButtons(bool activate, List<BasketGUI_Item> buttons)
    {
        // (de)activate all buttons
        foreach (var btn in buttons)
        {
            btn.GetComponentInChildren<Text>().color = activate ? interactColor : passiveColor;
            btn.GetComponent<DragComponent>().enabled = activate;
            foreach (var comp in btn.GetComponents<HoverComponent>())
            {
                comp.enabled = activate;
            }
        }
    }
}
}
