/*
 * Exposes a fixed revision string as a public static, writable field.
 */
namespace LanlaDor
{
    public class SvnRevision
    {
        public static string STR_SVN_REVISION = "2603";
    }
}
