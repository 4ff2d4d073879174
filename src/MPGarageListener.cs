/// <summary>
/// Told by MultiplayerController which kind of race the matchmaking found.
/// </summary>
public interface MPGarageListener
{
	void StartMultiplayerGame();
	void StartMultiplayerGameWithBot();
}
