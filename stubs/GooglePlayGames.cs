// Stand-in of the Google Play Games types that src/GooglePlayGames/IClientImpl.cs and src/GPGSIds.cs
// name: empty, as nothing calls them.
namespace GooglePlayGames
{
    public class TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
    public class CommonStatusCodes { }
    public class PlayerStats { }
    public class Gravity { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}
