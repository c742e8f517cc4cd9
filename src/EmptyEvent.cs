/*
 * Signature for parameterless events, such as game start, win and fail.
 */
namespace Beldator.PlayIt
{
public delegate void EmptyEvent();
}
