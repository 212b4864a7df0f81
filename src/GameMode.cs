/// <summary>
/// CAREER is the chapter map's name for ORIGINAL, the mission mode: one mode under two names.
/// </summary>
public enum GameMode
{
    ORIGINAL,
    CAREER = ORIGINAL,
    ENDLESS_G_H,
    ENDLESS_G,
    ENDLESS_H
}
