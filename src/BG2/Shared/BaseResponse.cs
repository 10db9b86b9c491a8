/*
 * Base reply type; it carries a Success flag that every request's reply inherits.
 */
namespace BG2.Shared
{
	public class BaseResponse
	{
		public bool Success { get; set; }
	}
}
