namespace BG2.Shared
{
	/// <summary>
	/// A request to the game server, sent as JSON; TResponse is the type of its reply.
	/// </summary>
	public class BaseRequest<TResponse> where TResponse : BaseResponse
	{
	}
}
