/// <summary>
/// The value of each car, gun and heavy weapon at each upgrade level, indexed [item, level]: a base
/// value per item and field, raised by a fixed step per level.
/// </summary>
public class PropertyData
{
    // hp, armor, speed
    private static float[,] carBaseList = new float[,] {
        { 1000, 10, 100 }, { 1500, 15, 110 }, { 2200, 20, 120 }, { 3000, 30, 130 }, { 4000, 40, 140 }
    };
    /// <summary>
    /// Per-level steps for hp, armor and speed: car 1 at level 2 has hp 1500 + 200 * 2 = 1900.
    /// </summary>
    private static float[] carStepList = new float[] { 200, 5, 10 };
    // amounts, fireRate, damage, range, duration, accuracy, coolingSpeed, radius
    private static float[,] gunBaseList = new float[,] {
        { 0, 8, 10, 100, 0, 70, 10, 0 },
        { 0, 12, 12, 100, 0, 65, 12, 0 },
        { 0, 3, 40, 60, 0, 50, 15, 0 },
        { 0, 10, 25, 120, 0, 85, 18, 0 },
        { 0, 16, 30, 110, 0, 75, 20, 0 }
    };
    /// <summary>
    /// Amounts, range, duration and radius don't grow with gun level.
    /// </summary>
    private static float[] gunStepList = new float[] { 0, 1, 3, 0, 0, 5, 2, 0 };
    private static float[,] rocketBaseList = new float[,] {
        { 5, 1, 100, 150, 0, 70, 0, 5 },
        { 5, 10, 20, 40, 3, 0, 0, 3 },
        { 5, 2, 60, 80, 2, 0, 0, 6 },
        { 5, 1, 200, 200, 0, 0, 0, 2 },
        { 5, 1, 150, 60, 0, 0, 0, 10 }
    };
    /// <summary>
    /// Only coolingSpeed doesn't grow with heavy weapon level; rocket 0 at level 3 has amounts 5 +
    /// 1 * 3 = 8.
    /// </summary>
    private static float[] rocketStepList = new float[] { 1, 1, 20, 20, 1, 5, 0, 1 };

    /// <summary>
    /// Static initializers run in textual order, so the base and step tables above are set before
    /// these lists are built from them; declaring these lists above the tables would build them
    /// from null arrays.
    /// </summary>
    public static CarProperty[,] carPropertyList = createCarPropertyList();
    public static WeaponProperty[,] gunPropertyList = createWeaponPropertyList(gunBaseList, gunStepList);
    public static WeaponProperty[,] rocketPropertyList = createWeaponPropertyList(rocketBaseList, rocketStepList);

    private static CarProperty[,] createCarPropertyList()
    {
        // Rows are the cars; columns are levels 0 to GameController.PROPERTY_LEVEL_AMOUNTS - 1,
        // each value being base + step * level.
        CarProperty[,] list = new CarProperty[carBaseList.GetLength(0), GameController.PROPERTY_LEVEL_AMOUNTS];
        for (int i = 0; i < list.GetLength(0); i++)
        {
            for (int lv = 0; lv < list.GetLength(1); lv++)
            {
                CarProperty p = new CarProperty();
                p.hp = carBaseList[i, 0] + carStepList[0] * lv;
                p.armor = carBaseList[i, 1] + carStepList[1] * lv;
                p.speed = carBaseList[i, 2] + carStepList[2] * lv;
                list[i, lv] = p;
            }
        }
        return list;
    }

    private static WeaponProperty[,] createWeaponPropertyList(float[,] baseList, float[] stepList)
    {
        // Same layout as the car list: one row per base row, one column per level.
        WeaponProperty[,] list = new WeaponProperty[baseList.GetLength(0), GameController.PROPERTY_LEVEL_AMOUNTS];
        for (int i = 0; i < list.GetLength(0); i++)
        {
            for (int lv = 0; lv < list.GetLength(1); lv++)
            {
                WeaponProperty p = new WeaponProperty();
                // Amounts is truncated to an int after the step is added.
                p.amounts = (int) (baseList[i, 0] + stepList[0] * lv);
                p.fireRate = baseList[i, 1] + stepList[1] * lv;
                p.damage = baseList[i, 2] + stepList[2] * lv;
                p.range = baseList[i, 3] + stepList[3] * lv;
                p.duration = baseList[i, 4] + stepList[4] * lv;
                p.accuracy = baseList[i, 5] + stepList[5] * lv;
                p.coolingSpeed = baseList[i, 6] + stepList[6] * lv;
                p.radius = baseList[i, 7] + stepList[7] * lv;
                list[i, lv] = p;
            }
        }
        return list;
    }

    /// <summary>
    /// Field k comes from the table at [index, levels[k]]: each upgrade raises its own field.
    /// </summary>
    public static CarProperty getAllCarProperty(int index, int[] levels)
    {
        CarProperty p = new CarProperty();
        // Each level must lie within 0 to PROPERTY_LEVEL_AMOUNTS - 1: car 0 with levels {2,0,1}
        // gets hp 1400, armor 10 and speed 110.
        p.hp = carPropertyList[index, levels[0]].hp;
        p.armor = carPropertyList[index, levels[1]].armor;
        p.speed = carPropertyList[index, levels[2]].speed;
        return p;
    }

    public static WeaponProperty getAllGunProperty(int index, int[] levels)
    {
        return getAllWeaponProperty(gunPropertyList, index, levels);
    }

    public static WeaponProperty getAllRocketProperty(int index, int[] levels)
    {
        return getAllWeaponProperty(rocketPropertyList, index, levels);
    }

    private static WeaponProperty getAllWeaponProperty(WeaponProperty[,] list, int index, int[] levels)
    {
        WeaponProperty p = new WeaponProperty();
        // levels needs at least eight entries, one for each field in this order.
        p.amounts = list[index, levels[0]].amounts;
        p.fireRate = list[index, levels[1]].fireRate;
        p.damage = list[index, levels[2]].damage;
        p.range = list[index, levels[3]].range;
        p.duration = list[index, levels[4]].duration;
        p.accuracy = list[index, levels[5]].accuracy;
        p.coolingSpeed = list[index, levels[6]].coolingSpeed;
        p.radius = list[index, levels[7]].radius;
        return p;
    }
}
