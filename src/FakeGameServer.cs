/*
 * Answers IGameServer requests locally without any network: GetFriends builds a successful
 * response holding four fixed players and passes it to the callback, while the other three
 * requests do nothing and never invoke their callbacks.
 */
using BG2.Shared;

public class FakeGameServer : IGameServer
{
	public FakeGameServer ()
	{
	}

	public void GetFriends(GetFriendsRequest request, System.Action<GetFriendsResponse> 
	                          responseCallback)
	{
		var response = new GetFriendsResponse();
		response.Success = true;
		
		// add friends
		response.Friends.Add(new ServerPlayer{Name = "Alice", PlayerID = "1"});
		response.Friends.Add(new ServerPlayer{Name = "Bob", PlayerID = "2"});
		response.Friends.Add(new ServerPlayer{Name = "Carol", PlayerID = "3"});
		response.Friends.Add(new ServerPlayer{Name = "Dave", PlayerID = "4"});
		// The callback runs synchronously, before GetFriends returns.
		responseCallback(response);
	}

	/// <summary>
	/// responseCallback is never called here, so a caller waiting on it gets no response.
	/// </summary>
	public void SubmitMaximumLevelReached (SubmitMaximumLevelReachedRequest request, 
	                                       System.Action<SubmitMaximumLevelReachedResponse> responseCallback)
	{
		// nothing, no need to get anny response from fake :)
	}

	public void GetCurrentEvent(GetCurrentEventRequest request, System.Action<GetCurrentEventResponse> responseCallback)
	{
		
	}

	public void GetOilDelivery(GetOilDeliveryRequest request, System.Action<GetOilDeliveryResponse> responseCallback)
	{
		
	}

}
