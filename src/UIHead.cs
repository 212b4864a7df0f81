/*
 * Shows or hides the money bar's object and writes a money amount into its label as text.
 */
using UnityEngine;

/// <summary>
/// The money bar over the screens.
/// </summary>
public class UIHead : MonoInstance<UIHead>
{
    public UILabel txtMoney;

    public void refreshMoney(int money)
    {
        txtMoney.text = money.ToString();
    }

    public void showImp()
    {
        gameObject.SetActive(true);
        // Reads GameData.money on each show, so the label matches that value whenever the bar
        // appears.
        refreshMoney(GameData.money);
    }

    public void hideImp()
    {
        gameObject.SetActive(false);
    }
}
