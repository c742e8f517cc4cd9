// Stand-in for the Unity host: builds in code what the game's scene file would hold.
using System.Collections.Generic;
using System.Reflection;
using Beldator.PlayIt;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Static fields outlive a scene reload, so each Build reads the mode and goal that Load last
/// stored, and Program and PlayerMoves reach the current scene's objects through them.
/// </summary>
public static class ExampleScene
{
    public static bool dragMode;
    public static BasketGameHandler.GoalEvaluation evaluation = BasketGameHandler.GoalEvaluation.CountOrPlace;

    /// <summary>
    /// Replaced on every Build, so after a restart these point at the new scene's objects, not the
    /// destroyed ones.
    /// </summary>
    public static BasketGameHandler handler;
    public static BasketGeneratorEx generator;
    public static BasketGUI_Pass passGui;
    public static BasketGUI_Solve solveGui;

    /// <summary>
    /// How many rounds have started since the program began.
    /// </summary>
    public static int roundsStarted;

    /// <summary>
    /// Registers the scene, so that a restart builds it again, and builds it.
    /// </summary>
    public static void Load(bool drag, BasketGameHandler.GoalEvaluation goal)
    {
        // Build reads both fields, so they are stored before the scene is loaded.
        dragMode = drag;
        evaluation = goal;
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(0);
    }

    private static void Build(int buildIndex)
    {
        // Created first because the generator and both GUIs hold a reference to it.
        handler = new GameObject("GameHandler").AddComponent<BasketGameHandler>();
        handler.evaluationType = evaluation;
        // Subscribed before StartGame runs, so the first round is counted too; Program's loop
        // stops once the round after the restart has started.
        handler.onGameStarted += () => roundsStarted++;
        if (dragMode)
        {
            // each panel item can be placed once
            handler.oneOfTypeOnly = true;
            // The field is not public, so SetField writes it as a scene file would.
            SetField(handler, "numEntities", 5);
        }

        generator = new GameObject("Generator").AddComponent<BasketGeneratorEx>();
        generator.handler = handler;
        generator.waitIntervalMinMax = new Vector2(0.5f, 1f);
        SetField(generator, "prefabParent", new GameObject("Prefabs").transform);
        SetField(generator, "basketPrefab512", EntityTemplate("Basket512", 4f));
        SetField(generator, "basketPrefab1024", EntityTemplate("Basket1024", 3f));
        SetField(generator, "basketPrefab4096", EntityTemplate("Basket4096", 2.5f));
        SetField(generator, "pics512", Pictures("red_BALL", "blue_CUBE"));
        SetField(generator, "pics1024", Pictures("green_STAR", "YELLOW_duck"));
        SetField(generator, "pics4096", Pictures("pink_HEART", "ORANGE_car"));

        passGui = new GameObject("PassGUI").AddComponent<BasketGUI_Pass>();
        passGui.handler = handler;
        passGui.stateText = AddText("ItemsLeft", passGui.transform);

        var gui = new GameObject(dragMode ? "SolveDragGUI" : "SolveGUI");
        // BasketGUI_SolveDrag is assigned to a BasketGUI_Solve field, so both variants are wired
        // by the same lines below.
        solveGui = dragMode ? gui.AddComponent<BasketGUI_SolveDrag>() : gui.AddComponent<BasketGUI_Solve>();
        solveGui.handler = handler;
        solveGui.stateText = AddText("Filled", gui.transform);
        solveGui.timeText = AddText("Timer", gui.transform);
        solveGui.evalText = AddText("Evaluation", gui.transform);
        solveGui.pointDetailText = AddText("PointDetails", gui.transform);
        solveGui.pointText = AddText("Points", gui.transform);
        foreach (var text in new[] { solveGui.evalText, solveGui.pointDetailText, solveGui.pointText })
        {
            text.gameObject.SetActive(false);
        }
        solveGui.panelEntities = (RectTransform)new GameObject("PanelEntities").transform;
        solveGui.panelEntities.SetParent(gui.transform, false);
        if (dragMode)
        {
            // Only drag mode lets a filled slot be dropped on the panel, which `drag N panel` in
            // PlayerMoves targets.
            solveGui.panelEntities.gameObject.AddComponent<DropComponentErase>();
        }
        solveGui.panelQueue = (RectTransform)new GameObject("PanelQueue").transform;
        solveGui.panelQueue.SetParent(gui.transform, false);
        solveGui.panelQueue.localPosition = new Vector3(0, -500, 0);
        solveGui.buttonPrefabEntities = ButtonTemplate("EntityButton", false);
        solveGui.buttonPrefabQueue = ButtonTemplate("QueueButton", true);
        solveGui.checkButton = new GameObject("CheckButton").AddComponent<Button>();
        solveGui.checkButton.transform.SetParent(gui.transform, false);
        AddText("Title", solveGui.checkButton.transform).text = "Check";
        solveGui.checkButton.interactable = false;
        solveGui.checkButton.onClick.AddListener(handler.EvaluateSolving);
        // Each label has only an ENG entry, and localizedText falls back to the first entry, so
        // the labels stay English when another language is chosen.
        solveGui.solveTexts = new List<LocalizationText>();
        foreach (var label in new[] { "Items", "Placed", "Time", "Result", "Points" })
        {
            var text = new LocalizationText();
            text.localizations.Add(new LocalizationText.Localization { text = label, type = LocalizationType.ENG });
            solveGui.solveTexts.Add(text);
        }
        solveGui.interactColor = new Color(1, 1, 1);
        solveGui.passiveColor = new Color(0.5f, 0.5f, 0.5f);

        // Called last, after every reference above is set.
        handler.StartGame();
    }

    /// <summary>
    /// An inactive entity with an Image, left of its threshold, crossing it in a few seconds.
    /// </summary>
    private static BasketEntity EntityTemplate(string name, float moveSpeed)
    {
        var template = new GameObject(name);
        // Inactive, so EngineLoop neither starts nor updates the template and it never moves
        // itself.
        template.SetActive(false);
        template.AddComponent<Image>();
        var entity = template.AddComponent<BasketEntity>();
        // The threshold keeps its default 0, so the 10 units take 10 / 4 = 2.5 s at speed 4, about
        // 3.3 s at 3, and 4 s at 2.5.
        entity.transform.localPosition = new Vector3(-10, 0, 0);
        entity.moveSpeed = moveSpeed;
        return entity;
    }

    private static List<Sprite> Pictures(params string[] names)
    {
        return new List<Sprite>(System.Array.ConvertAll(names, name => new Sprite { name = name }));
    }

    /// <summary>
    /// Panel buttons are locked until the solve phase; every button is locked when the round ends.
    /// </summary>
    private static Button ButtonTemplate(string name, bool slot)
    {
        var template = new GameObject(name);
        template.SetActive(false);
        var button = template.AddComponent<Button>();
        // Click mode: panel buttons start locked and BasketButton ignores clicks on them, while
        // queue buttons start clickable; drag mode: both start interactable.
        button.interactable = dragMode || slot;
        template.AddComponent<Image>();
        BasketGUI_Item item = dragMode ? template.AddComponent<BasketDrag>() : template.AddComponent<BasketButton>();
        // ExecuteEvents skips disabled components, so while this stays disabled a drag that starts
        // on the button finds no receiver.
        template.AddComponent<DragComponent>().enabled = dragMode && slot;
        template.AddComponent<HoverComponent>().enabled = slot;
        AddText("Title", template.transform);
        item.resultText = AddText("Result", template.transform);
        if (dragMode)
        {
            var helper = new GameObject("Helper").AddComponent<Image>();
            helper.transform.SetParent(template.transform, false);
            ((BasketDrag)item).helper = helper;
            if (slot)
            {
                // Only drag-mode slots receive drops; panel items get no DropComponent.
                template.AddComponent<DropComponent>();
            }
        }
        return button;
    }

    private static Text AddText(string name, Transform parent)
    {
        var text = new GameObject(name).AddComponent<Text>();
        text.transform.SetParent(parent, false);
        return text;
    }

    /// <summary>
    /// Sets a serialized field that is not public, as a scene file would.
    /// </summary>
    private static void SetField(object target, string name, object value)
    {
        var type = target.GetType();
        // GetField with NonPublic does not return private fields declared on a base class, so the
        // loop climbs BaseType until a class declares the name; a name that no class declares ends
        // in a NullReferenceException.
        while (type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic) == null)
        {
            type = type.BaseType;
        }
        type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
