using UnityEngine;

namespace InfiniteRunner.Game
{
    public class perfCounter : MonoBehaviour {

        // these are for performance management
        float accum = 0;        // FPS accumulated over the interval
        int frames = 0;         // Frames drawn over the interval
        float timeleft;         // Left time for current interval
        /// <summary>
        /// Length of each averaging interval in seconds; it is public so the Inspector can set it.
        /// </summary>
        public float updateInterval = 0.5f;
    }
}
