namespace SyvoMex.Interfaces
{
    /// <summary>
    /// Object that can be written to and filled from a JSON text
    /// </summary>
    public interface IJson
    {
        /// <summary>
        /// Fills the object from the given JSON text
        /// </summary>
        /// <returns>true when the text was read</returns>
        bool fromJson(string json);

        /// <summary>
        /// JSON text of the object
        /// </summary>
        string toJson();
    }
}
