/// <summary>
/// The kinds of preset objects of a gunner level, in the order of
/// PresetObjectController's defaultCountList: many, a single one, a few.
/// </summary>
public enum ObjectType
{
    ZOMBIE,
    BOSS,
    BARREL
}
