/// <summary>
/// Level of a menu setting such as water quality or particle density.
/// </summary>
public enum MenuValue
{
	Low,
	Medium,
	High
}
