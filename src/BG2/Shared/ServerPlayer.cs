/*
 * A player as the server lists them: a name and a player ID.
 */
namespace BG2.Shared
{
	public class ServerPlayer
	{
		public string Name { get; set; }
		public string PlayerID { get; set; }
	}
}
