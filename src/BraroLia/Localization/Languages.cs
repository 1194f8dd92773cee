/*
 * Lists language codes as enum members numbered from zero in declared order.
 */
namespace BraroLia.Localization
{
    public enum Languages
    {
        EN,
        RU,
        ES,
        FR,
        DE,
        CN
    }
}
