using UnityEngine;

namespace Beldator.PlayIt
{
/// <summary>
/// An item passing from left to right; it tells once when it reaches its threshold.
/// </summary>
public class BasketEntity : MonoBehaviour
{
    public event EmptyEvent onThresholdReached;

    [SerializeField] public LocalizationText uiName = new LocalizationText();

    [SerializeField] public Sprite uiTex;

    [SerializeField] public float moveSpeed = 1f;

    /// <summary>
    /// On the local x axis.
    /// </summary>
    [SerializeField] public float threshold;

    private bool thresholdReached = false;

    protected void Update()
    {
        Vector3 position = transform.localPosition;
        position.x += moveSpeed * Time.deltaTime;
        transform.localPosition = position;
        if (!thresholdReached && position.x >= threshold)
        {
            thresholdReached = true;
            if (onThresholdReached != null)
            {
                onThresholdReached.Invoke();
            }
        }
    }
}
}
