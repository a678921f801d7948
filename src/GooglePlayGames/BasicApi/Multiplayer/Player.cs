/*
 * Wraps a player profile for multiplayer, passing display name, id and avatar address unchanged to
 * the base.
 */
namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Player : PlayGamesUserProfile
    {
        internal Player(string displayName, string playerId, string avatarUrl) :
            base(displayName, playerId, avatarUrl)
        {
        }
    }
}
