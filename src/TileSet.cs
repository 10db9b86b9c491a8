/// <summary>
/// Land and weather look of a level; the level data names one per level.
/// </summary>
public enum TileSet
{
	Tropical,
	Desert,
	Snow,
}
