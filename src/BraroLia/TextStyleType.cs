/*
 * Enumerates text style kinds, numbered from zero in declared order.
 */
namespace BraroLia
{
    public enum TextStyleType
    {
        TitleBig,
        TitleContent,
        Text,
        Button,
        BigContent,
        BigButton
    }
}
