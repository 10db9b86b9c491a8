/*
 * A request carrying the highest level reached, and its empty reply.
 */
namespace BG2.Shared
{
	public class SubmitMaximumLevelReachedRequest : BaseRequest<SubmitMaximumLevelReachedResponse>
	{
		public int MaximumLevel { get; set; }
	}

	public class SubmitMaximumLevelReachedResponse : BaseResponse
	{
	}
}
