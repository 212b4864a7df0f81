/*
 * Hooks the claim button to UIDailyBonus.BonusClick when created and unhooks it when destroyed.
 */
using UnityEngine;

public class UIDailyBonusGetter : MonoBehaviour
{
    public GameObject btClaim;
    public GameObject[] bonusContainerList;
    public GameObject currentBonusContainer;
    public GameObject[] Claimsprite;
    public Texture claimedDayTexture;
    public UILabel[] txtDaylList;
    public UILabel txtCurrentDay;
    public Texture unclaimedDayTexture;
    public UILabel txtCurrentMoneyAdd;
    public Transform[] posList;



    private void Awake()
    {
        // Needs UIDailyBonus.instance to be set already.
        UIBase.AddBtnDelegateEvent(this.btClaim, UIDailyBonus.instance.BonusClick);
    }

    private void OnDestroy()
    {
        // Skips removal if the bonus screen was destroyed first.
        if (UIDailyBonus.instance == null)
        {
            return;
        }
        UIBase.RemoveBtnDelegateEvent(this.btClaim, UIDailyBonus.instance.BonusClick);
    }
}
