/*
 * Serializable message carrying a type, the player name and an optional payload object, all fixed
 * at construction.
 */
using System;

[Serializable]
public class NetMessage
{
	public NetMessage(NetMessageType type, string playerName, object data = null)
	{
		Type = type;
		PlayerName = playerName;
		Data = data;
	}

	public NetMessageType Type { get; private set; }
	public string PlayerName { get; private set; }
	public object Data { get; private set; }
}
