using UnityEngine;

/// <summary>
/// Holds the particle density and water quality choices; both start at Low.
/// </summary>
public class MenuSettings
{
    public MenuSettings()
    {

    }

    public MenuValue ParticleDensity { get; set; }
    public MenuValue WaterQuality { get; set; }
}
