/// <summary>
/// The heavy weapons, in the order of GameController.rocketNameList.
/// </summary>
public enum GreatWeaponType
{
    ROCKET_LAUNCHER,
    FLAMETHROWER,
    TESLA_COIL,
    LASER_CLEAVER,
    SHOCKWAVER
}
