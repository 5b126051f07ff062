namespace SyvoMex.Model.Versionning
{
    /// <summary>
    /// Version number major.minor.release.revision
    /// </summary>
    public class JALNOTORVersion
    {
        public int major;
        public int minor;
        public int release;
        public int revision;

        /// <summary>
        /// Compare with another version
        /// </summary>
        /// <returns>-1 when this version is older than target, 0 when equal, 1 when newer</returns>
        public int compare(JALNOTORVersion target)
        {
            int[] mine = { major, minor, release, revision };
            int[] other = { target.major, target.minor, target.release, target.revision };
            for (int i = 0; i < mine.Length; i++)
            {
                if (mine[i] != other[i])
                {
                    return mine[i] < other[i] ? -1 : 1;
                }
            }
            return 0;
        }
    }
}
