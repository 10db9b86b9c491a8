/// <summary>
/// Web request error kinds; None, the first, is also the default value.
/// </summary>
public enum WebRequestErrorCode
{
	None,
	UnknownError,
	Unauthorized
}
