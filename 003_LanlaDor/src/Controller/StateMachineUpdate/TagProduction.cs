/*
 * Holds the production record for one tag: its identifiers, result, transformation count,
 * configuration object and credentials. copy makes a new record with the same field values, reset
 * clears every field while holding the record's mutex, and getTagName pulls a display name from
 * whichever known tag configuration type is stored in config.
 */
namespace LanlaDor.Controller.StateMachineUpdate
{
    public class TagProduction
    {
        public string tagId = string.Empty;
        public ProdResult prodResult = new ProdResult();
        public int transformation = 0;
        public object config;
        public object value;
        public string cardId = string.Empty;
        public string password = string.Empty;
        public string pack = string.Empty;

        /// <summary>
        /// Held by reset while it clears the fields; a Mutex must be released by the thread that
        /// acquired it.
        /// </summary>
        public System.Threading.Mutex mutTag = new System.Threading.Mutex();

        /// <summary>
        /// Fields are assigned directly from this record, and the copy gets its own new mutex
        /// because mutTag is not part of the initializer.
        /// </summary>
        public TagProduction copy()
        {
            return new TagProduction
            {
                tagId = this.tagId,
                prodResult = this.prodResult,
                transformation = this.transformation,
                config = this.config,
                value = this.value,
                cardId = this.cardId,
                password = this.password,
                pack = this.pack,
            };
        }
        public void reset()
        {
            // WaitOne with no timeout blocks until the mutex is acquired, so the fields are
            // cleared only while it is held.
            if (mutTag.WaitOne())
            {
                tagId = string.Empty;
                prodResult = new ProdResult();
                transformation = 0;
                config = null;
                value = null;
                cardId = string.Empty;
                password = string.Empty;
                pack = string.Empty;
                mutTag.ReleaseMutex();
            }
        }

        /// <summary>
        /// Tries the configuration types in order and returns the name from the first one that
        /// matches; if no type matches or no name is present, the result is an empty string.
        /// </summary>
        public string getTagName()
        {
            try
            {
                if (config is JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration.TagQp)
                {
                    if ((config as JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration.TagQp).properties?.Name?.value != null)
                    {
                        return (config as JalnotorTagClassLibrary.JalnotorTags.Quuppa.Configuration.TagQp).properties.Name.value.ToString();
                    }
                }

                if (config is JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300.TagBleBase300)
                {
                    // This branch reads the name without null checks; if any part of the chain is
                    // null, the catch below returns an empty string.
                    return (config as JalnotorTagClassLibrary.JalnotorTags.Bluetooth.Configuration.V300.TagBleBase300).properties.Name.value.ToString();
                }

                if (config is JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle)
                {
                    if ((config as JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle).properties?.Name?.value != null)
                    {
                        return (config as JalnotorTagClassLibrary.JalnotorTags.Wirepas.Configuration.V110.TagWle).properties.Name.value.ToString();
                    }
                }

                if (config is JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase)
                {
                    // Elason configurations expose the name as lowercase name, unlike the other
                    // tag types.
                    if ((config as JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase).properties?.name?.value != null)
                    {
                        return (config as JalnotorTagClassLibrary.JalnotorTags.Elason.Configuration.TagElasonBase).properties.name.value.ToString();
                    }
                }

                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
