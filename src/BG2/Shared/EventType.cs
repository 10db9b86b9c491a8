/*
 * Server event kinds; only Undefined is declared here.
 */
namespace BG2.Shared
{
	public enum EventType
	{
		Undefined
	}
}
