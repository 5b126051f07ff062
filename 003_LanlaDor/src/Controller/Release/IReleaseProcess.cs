/*
 * Step contract: process takes an object and reports success, and the step supplies a translated
 * comment.
 */
namespace LanlaDor.Controller.Release
{
    public interface IReleaseProcess
    {
        bool process(object o);

        string getTranslatedComment();
    }
}
