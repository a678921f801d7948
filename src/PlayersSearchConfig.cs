/// <summary>
/// Settings for a players search fixed at construction: title, opponent count, online type, level
/// range and invite flag; levelRange defaults to 0, isInvite to false.
/// </summary>
public class PlayersSearchConfig
{
	public PlayersSearchConfig(string title, uint opponents, OnlineType onlineType, uint levelRange = 0, bool isInvite = false) {
		Title = title;
		Opponents = opponents;
		OnlineType = onlineType;
		LevelRange = levelRange;
		IsInvite = isInvite;
	}

	public string Title { get; private set; }
	public uint Opponents { get; private set; }
	public OnlineType OnlineType { get; private set; }
	public uint LevelRange { get; private set; }
	public bool IsInvite { get; private set; }
}
