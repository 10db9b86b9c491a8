/*
 * Server calls. Each one takes a request and a callback that receives the matching reply type; the
 * interface sets no thread or timing for the callback.
 */
using System;

namespace BG2.Shared
{
	public interface IGameServer
	{
		void GetFriends(GetFriendsRequest request, Action<GetFriendsResponse> responseCallback);

		void SubmitMaximumLevelReached(SubmitMaximumLevelReachedRequest request, Action<SubmitMaximumLevelReachedResponse> responseCallback);

		void GetCurrentEvent(GetCurrentEventRequest request, Action<GetCurrentEventResponse> responseCallback);

		void GetOilDelivery(GetOilDeliveryRequest request, Action<GetOilDeliveryResponse> responseCallback);
	}
}
