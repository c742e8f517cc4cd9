/*
 * Signature for events passing one entity, such as a slot's restore.
 */
namespace Beldator.PlayIt
{
public delegate void EntityEvent(BasketEntity entity);
}
