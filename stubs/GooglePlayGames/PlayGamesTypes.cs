// Stand-in for the platform game service plug-in: the types that src/GooglePlayGames names and
// nothing defines, empty; the game itself reaches the service through UnityEngine.Social.
namespace GooglePlayGames.BasicApi
{
    public interface IPlayGamesClient { }

    public class DummyClient : IPlayGamesClient { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class TurnBasedMatch { }

    public class Invitation { }
}

namespace GooglePlayGames.OurUtils
{
    static class PluginUtils { }
}
