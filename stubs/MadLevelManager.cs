// Stand-in for the Mad Level Manager plug-in, which no registry serves: the level select's choice,
// set by whoever loads a level, and the level profile's record of completed levels, kept in memory.
using System.Collections.Generic;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public static string arguments;
        public static string currentLevelName;
    }

    public static class MadLevelProfile
    {
        static readonly Dictionary<string, bool> completed = new Dictionary<string, bool>();

        public static void SetCompleted(string levelName, bool value) => completed[levelName] = value;

        public static bool IsCompleted(string levelName) => completed.TryGetValue(levelName, out bool value) && value;
    }
}
