// Screen orientation type
public enum ScreenOrientationType
{
    /// <summary>
    /// Landscape is 0, so an unset field of this type reads as Landscape.
    /// </summary>
    Landscape = 0,
    Portrait = 1,
}
