/*
 * A request for the server's current event, and its empty reply.
 */
namespace BG2.Shared
{
	public class GetCurrentEventRequest : BaseRequest<GetCurrentEventResponse>
	{
	}

	public class GetCurrentEventResponse : BaseResponse
	{
	}
}
