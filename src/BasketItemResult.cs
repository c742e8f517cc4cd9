/*
 * How one solve-panel item was judged; Empty shows no text.
 */
namespace Beldator.PlayIt
{
public enum BasketItemResult
{
    Empty, CorrectPlace, CorrectType, Wrong
}
}
