/// <summary>
/// A gun's or heavy weapon's values, one for each column of GameController.gunUpgradePriceList
/// and rocketUpgradePriceList.
/// </summary>
public class WeaponProperty
{
    public int amounts;
    public float fireRate;
    public float damage;
    public float range;
    public float duration;
    public float accuracy;
    public float coolingSpeed;
    public float radius;
}
