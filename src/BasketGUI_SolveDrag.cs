/*
 * Drag-and-drop variant of the solve screen. When solving begins it creates NumEntities empty
 * queue slots and adds the same number of nulls to SolvedEntities, so the list length is fixed and
 * a slot is filled by dropping an entity onto it. A drop writes the entity into that slot's index
 * in both the button and SolvedEntities. Dragging an entity back onto the entity panel clears the
 * slot and shows the matching panel button again.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Beldator.PlayIt
{
public class BasketGUI_SolveDrag : BasketGUI_Solve
{
    protected override void Start()
    {
        base.Start();

        // Added after base.Start, so on onBeginSolve ActivateButtons runs first and then the slots
        // are created.
        handler.onBeginSolve += InitSolveButtons;   
            
        // subscribe to basket erasing method
        DropComponentErase dropComp = panelEntities.GetComponent<DropComponentErase>();
        if (dropComp)
        {
            dropComp.onDragRequiredErase += this.HandleDragErase;
        }
    }

    protected void InitSolveButtons()
    {
        // add solve buttons to list
        for (int i = 0; i < handler.NumEntities; i++)
        {
            // A null entity produces an empty slot; its grid index is the current queue length.
            var btn = CreateButton(
                buttonPrefabQueue,
                null,
                panelQueue,
                CalculateButtonPosition(solveButtons.Count, rowMaxButtonsQueue, this.buttonOffsetQueue));
            solveButtons.Add(btn);
            handler.SolvedEntities.Add(null);
        }
    }

    /// <summary>
    /// Unlike the base version, this does not subscribe to onBeginSolve and gives no click actions;
    /// the buttons react through drag events instead.
    /// </summary>
    protected override BasketGUI_Item CreateButton(Button prefab, BasketEntity ent, RectTransform parent, Vector3 position)
    {
        Button button = InstantiateButtonAsChild(prefab, parent, position);
        UpdateButtonFromEntity(button, ent);

        var comp = button.GetComponent<BasketDrag>();
        comp.entity = ent;
        
        // respond to phase change
        handler.onGameFailed += comp.ToggleInteractable;
        handler.onGameWon += comp.ToggleInteractable;

        // respond to drag and drop
        DropComponent dropComp = button.GetComponent<DropComponent>();
        if (dropComp)
        {
            // The button is added to solveButtons right after this method returns, so the current
            // count becomes its slot index. Only buttons with a DropComponent (the slots) get an
            // index and drag handlers.
            comp.index = solveButtons.Count;
            comp.onDragRequiredUpdate += this.HandleDragUpdate;
            comp.onDragRequiredRestore += this.HandleDragRestore;
            dropComp.onDrop += comp.HandleDragEnd;
        }

        return comp;
    }

    protected override void UpdateButtonFromEntity(Button button, BasketEntity entity)
    {
        base.UpdateButtonFromEntity(button, entity);
        if (preferTextToImage)
        {
            var drag = button.GetComponent<BasketDrag>();
            if (drag.helper)
            {
                // The drag helper gets the entity's texture even when the button itself shows
                // text; with no entity it keeps its own sprite.
                drag.helper.overrideSprite = entity ? entity.uiTex : drag.helper.sprite;
            }
        }
    }

    /// <summary>
    /// The index comes from the BasketDrag that received the drop and addresses solveButtons and
    /// SolvedEntities alike.
    /// </summary>
    protected void HandleDragUpdate(BasketEntity entity, int index)
    {
        // update solve button with new entity
        solveButtons[index].entity = entity;
        var button = solveButtons[index].GetComponent<Button>();
        if (button)
        {
            UpdateButtonFromEntity(button, entity);
        }
        // update solve entities
        handler.SolvedEntities[index] = entity;
        UpdateStateText();
    }
    
    protected void HandleDragRestore(BasketEntity entity)
    {
        // restore entity in panel of available entities
        foreach (var btn in prefabButtons)
        {
            if (btn.entity == entity)
            {
                btn.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// The entity panel's DropComponentErase calls this when a slot's entity is dragged onto the
    /// panel.
    /// </summary>
    protected void HandleDragErase(BasketEntity entity, int index)
    {
        HandleDragRestore(entity);
        // mark entity as returned to basket
        var button = solveButtons[index].GetComponent<Button>();
        if (button)
        {
            UpdateButtonFromEntity(button, null);
            // The slot is cleared in SolvedEntities only when the queue entry has a Button.
            handler.SolvedEntities[index] = null;
        }
        UpdateStateText();
    }

    /// <summary>
    /// SolvedEntities always has NumEntities entries here, so null slots are left out: [A, null, B]
    /// gives "2/3".
    /// </summary>
    protected override void UpdateStateText()
    {
        int nonempty = 0;
        foreach (var ent in handler.SolvedEntities)
        {
            if (ent)
            {
                nonempty++;
            }
        }
        stateText.text = nonempty + "/" + handler.NumEntities;
    }

}
}
