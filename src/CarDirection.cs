/// <summary>
/// Four named directions; FRONT, BACK, LEFT and RIGHT take values 0 to 3.
/// </summary>
public enum CarDirection
{
    FRONT,
    BACK,
    LEFT,
    RIGHT
}
