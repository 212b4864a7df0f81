/// <summary>
/// A car's values, one for each column of GameController.carUpgradePriceList.
/// </summary>
public class CarProperty
{
    public float hp;
    public float armor;
    public float speed;
}
