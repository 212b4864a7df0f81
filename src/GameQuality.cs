public class GameQuality
{
    /// <summary>
    /// Declared low to high, so comparisons follow quality: LOW &lt; MEDIUM &lt; HIGH.
    /// </summary>
    public enum Level
    {
        LOW,
        MEDIUM,
        HIGH
    }

    public static Level qualityLevel = Level.HIGH;
}
