#if (UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS)) && !UNITY_EDITOR
#define USES_PLAY_GAMES
#endif
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.OurUtils;

#if UNITY_ANDROID
using GooglePlayGames.Android;
#endif
#if UNITY_ANDROID || (UNITY_IPHONE && !NO_GPGS)
using GooglePlayGames.Native;
#endif

#if USES_PLAY_GAMES
using GooglePlayGames.Native.PInvoke;
#endif

namespace GooglePlayGames
{
    internal class PlayGamesClientFactory
    {
        internal static IPlayGamesClient GetPlatformPlayGamesClient(
            PlayGamesClientConfiguration config)
        {
            if (UnityEngine.Application.isEditor)
            {
                Logger.d("Creating IPlayGamesClient in editor, using DummyClient.");
                return new DummyClient();
            }

#if UNITY_ANDROID
            Logger.d("Creating Android IPlayGamesClient Client");
            return new NativeClient(config, new AndroidClient());
#elif UNITY_IPHONE && !NO_GPGS
            Logger.d("Creating iOS IPlayGamesClient Client");
            return new NativeClient(config, new IOSClient());
#else
            throw new PlatformNotSupportedException("Play Games Unity plugin only supports building for Android or iOS right now. Is your platform set to Android or iOS?");
#endif //UNITY_ANDROID

        }
    } // end class PlayGamesClientFactory
} // end namespace
