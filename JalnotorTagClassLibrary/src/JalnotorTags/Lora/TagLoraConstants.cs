namespace JalnotorTagClassLibrary.JalnotorTags.Lora
{
    public class TagLoraConstants
    {
        /// <summary>
        /// Key of the sensors parameter of a LoRa configuration.
        /// </summary>
        public const string KEY_TAG_LORA_SENSORS = "Sensors";

        /// <summary>
        /// The sensors a LoRa tag can report.
        /// </summary>
        public static readonly string[] AVAILABLE_SENSORS = { "temperature", "humidity", "movement", "acceleration", "magnetic", "battery", "light" };
    }
}
