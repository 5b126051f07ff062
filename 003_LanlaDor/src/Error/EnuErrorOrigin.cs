/*
 * Lists where an error came from; Unknown is the zero default.
 */
namespace LanlaDor.Error
{
    public enum EnuErrorOrigin { 
        Unknown, 
        Gui, 
        GenericController, 
        ConnectionController,
        Core,
        Configuration,
        Exception}
}
