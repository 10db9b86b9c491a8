/*
 * Request and reply for the player's friends. The reply's list starts empty, never null, and only
 * this class can replace it.
 */
using System.Collections.Generic;

namespace BG2.Shared
{
	public class GetFriendsRequest : BaseRequest<GetFriendsResponse>
	{
	}

	public class GetFriendsResponse : BaseResponse
	{
		public GetFriendsResponse()
		{
			Friends = new List<ServerPlayer>();
		}

		public List<ServerPlayer> Friends { get; private set; }
	}
}
