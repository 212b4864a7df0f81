/// <summary>
/// Two named positions: TOP is 0 and BOTTOM is 1.
/// </summary>
public enum FeatureViewPosType
{
    TOP,
    BOTTOM
}
