using UnityEngine;

namespace Project.Constants
{
    /// <summary>
    ///     Class used to store all constant variables relative to the Bus
    /// </summary>
    public class BusConstants
    {
        // Time in the air when picking a stop
        public const float airborneTime = 2.4f;

        // Bus speed
        public const float speed = 6.5f;

        public const float essenceSize = 2f;

        // Extra amount of seeds thrown when stepping on an essence
        public const int extraSeedDrops = 0;
    }
}
