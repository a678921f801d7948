/// <summary>
/// Holds the achievement identifier string as a compile-time constant.
/// </summary>
public static class GPGSIds
{
    public const string achievement_test = "ACHIEVEMENT_ID_PLACEHOLDER";
}
