/*
 * Lazily creates one shared GameServerManager, whose GetGameServer hands out GameServer.Instance
 * as the IGameServer.
 */
using BG2.Shared;

public class GameServerManager
{
	// BEGIN: Singleton:
	static GameServerManager _instance = null;
	public static GameServerManager Instance 
	{
		get 
		{
			if (_instance == null)
				_instance = new GameServerManager();
			return _instance;
		}
	}

	// END: Singleton

	public GameServerManager()
	{
	}

	public IGameServer GetGameServer()
	{
		return GameServer.Instance;
	}
}
