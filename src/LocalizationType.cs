/*
 * Languages a LocalizationText can hold; ENG is shown by default.
 */
namespace Beldator.PlayIt
{
public enum LocalizationType
{
    GER, ENG
}
}
