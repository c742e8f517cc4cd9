namespace Beldator.PlayIt
{
/// <summary>
/// Pass-phase GUI: counts the items still to pass and disappears when the last one has.
/// </summary>
public class BasketGUI_Pass : GUIBase<BasketGameHandler>
{
    protected override void Start()
    {
        base.Start();

        handler.onItemGenerated += OnItemGenerated;
        handler.onGameStep += UpdateStateText;
        handler.onEndStep += ToggleVisibility;
        UpdateStateText();
    }

    private void OnItemGenerated(BasketEntity entity)
    {
        UpdateStateText();
    }

    private void UpdateStateText()
    {
        stateText.text = handler.NumEntitiesLeft.ToString();
    }
}
}
