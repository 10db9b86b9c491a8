namespace BG2.Shared
{
	public class GetOilDeliveryRequest : BaseRequest<GetOilDeliveryResponse>
	{
		public GetOilDeliveryRequest()
		{
		}

		public GetOilDeliveryRequest(string key)
		{
			Key = key;
		}

		public string Key { get; set; }
	}

	/// <summary>
	/// Result is the reward encoded with the request's key; OilDelivery.Decrypt reads it.
	/// </summary>
	public class GetOilDeliveryResponse : BaseResponse
	{
		public string Result { get; set; }
	}
}
