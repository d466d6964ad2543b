using UnityEngine;


using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    /// <summary>
    /// Creates instances of the platform's implementation of play games client
    /// </summary>
    class PlayGamesClientFactory
    {

        /// <summary>
        /// Gets the platform specific play games client.
        /// </summary>
        /// <returns>The platform play games client.</returns>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {

            if (Application.isEditor)
            {
                return new DummyClient();
            }

            return new DummyClient();
        }
    }
}
