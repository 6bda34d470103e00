/*
This is the API for the client-specific functions of Google Play Games
*/

namespace GooglePlayGames
{
    using System;
    using GooglePlayGames.BasicApi;
    using GooglePlayGames.Native.PInvoke;

    /// <summary>
    /// Progress for achievement id is reported asynchronously; the outcome arrives as a bool
    /// through callback.
    /// </summary>
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

    /// <summary>
    ///  Defines the actual functionality implemented by ClientImpl. Split to allow mocking, and
    ///  proxying to implementing platform.
    ///  @deprecated This API is only for internal use and should not be used by client code.
    /// </summary>
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        /// <summary>
        /// Results come back through the callback as a status code plus stats, not as a return
        /// value.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
