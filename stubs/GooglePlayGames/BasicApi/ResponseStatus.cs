// Stand-in for Google Play Games' ResponseStatus (no Play services here): the type CommonTypesUtil takes; nothing reads a value.
namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus
    {
    }
}
