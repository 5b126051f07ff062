/*
 * Mapping categories; Unknown comes first and so is the default value.
 */
namespace LanlaDor.Controller.Mapping
{
    public enum EnuTypeMapping
    {
        Unknown,
        Application,
        Core,
        Favorite,
        ExternTag
    }
}
