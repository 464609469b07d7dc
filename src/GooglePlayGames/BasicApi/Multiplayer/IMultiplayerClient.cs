/*
 * Callback signature delivering a turn-based match and whether to auto-launch it.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    using GooglePlayGames.Native;

    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
