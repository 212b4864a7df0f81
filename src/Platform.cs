/*
 * Bridges the game to an Android activity class through JNI. Awake keeps one persistent instance,
 * copies the inspector product ids into the static GOODS_ID table, runs OnInit to create the Java
 * class handle and starts in-app billing. Purchases go out through callBilling by pack index and
 * come back as a product id in onPurcaseSuccess, which maps the id back to that index for
 * GameController. Ad calls are forwarded to the Java side only while the activity handle exists
 * and the ad-free flag cached in Awake is off. The class also tracks a daily-bonus streak kept in
 * PlayerPrefs and a limited-time-offer countdown prepared by the static init.
 */
using UnityEngine;
using System;
using System.Text;

public class Platform : MonoBehaviour {

    /// <summary>
    /// Coin amounts by pack index, parallel to GOODS_PRICE; both have GOODS_COUNT (6) entries.
    /// </summary>
    public static int[] COINS_ADD = new int[] { 20000, 50000, 130000, 300000, 650000, 1000000 };

    public static float[] GOODS_PRICE = new float[] { 0.99f, 1.99f, 4.99f, 9.99f, 19.99f, 29.99f };

    /// <summary>
    /// Product ids set in the inspector. Awake copies this array reference into static GOODS_ID, so
    /// index i here is pack index i in callBilling, getBuyIdx and onPurcaseSuccess.
    /// </summary>
    public string[] goods_product_id;
    /// <summary>
    /// Null until an Awake has run. The static billing helpers index it without a null check, so
    /// they must only be called after a Platform has awoken.
    /// </summary>
    public static string[] GOODS_ID;

    private const float FAKE_LOADING_TIME = 5f;

    public static bool hasMainMenuShowFullScreen = false;

    public static bool hasShowDailyBonus = false;

    public static bool hasWaitFakeLoadingOver = false;

    public static Platform instance;

    private static bool isInit = false;

    public static float launchWaitTime;

    private static float limitedStartTime;

    private static float remainLimitedStartTime;

    private static int remainLimitedTime;

    public static string debug_str = String.Empty;

    public const int GOODS_COUNT = 6;

    public int nextBonusDayNumber;

    /// <summary>
    /// Kept as a short date string under the key "nextBonusDate". A missing key (read as "-") is
    /// replaced by today and saved, so on first launch the bonus day is today. Writing and parsing
    /// both use the current culture's date format.
    /// </summary>
    public System.DateTime nextBonusDate
    {
        get
        {
            string date = PlayerPrefs.GetString("nextBonusDate", "-");
            if (date.Equals("-"))
            {
                date = System.DateTime.Now.ToShortDateString();
                PlayerPrefs.SetString("nextBonusDate", date);
            }
            return System.DateTime.Parse(date);
        }
        set
        {
            PlayerPrefs.SetString("nextBonusDate", value.ToShortDateString());
        }
    }

    /// <summary>
    /// Last streak day claimed. It is 0 before any claim, and canShowDailyBonus sets it back to 0
    /// when a day was missed.
    /// </summary>
    public int lastClaimedDailyBonusDayNumber
    {
        get
        {
            return PlayerPrefs.GetInt("lastClaimedDailyBonusDayNumber", 0);
        }
        set
        {
            PlayerPrefs.SetInt("lastClaimedDailyBonusDayNumber", value);
        }
    }

    public UILabel lebel_timescale;

    public static int AD_POS_TOP = 0;

    public static int AD_POS_BOTM = 1;

    public static int AD_TYPE_SMARTBANNER = 0;

    public static int AD_TYPE_BANNER = 1;

    /// <summary>
    /// 24 * 3600 = 86400 seconds, one full day for the offer countdown.
    /// </summary>
    private const int LIMITED_TIME_OFFER_TIME = 24 * 3600;

    public bool is_bill_ready = false;

    /// <summary>
    /// Read from the "isAdFree" PlayerPrefs key once in Awake, where any nonzero value means true.
    /// ShowInterstitial, ShowBanner and CloseBanner return at once while it is set.
    /// </summary>
    private bool isAdFree = false;

   
    // Use this for initialization
    void Awake () {
        // Destroy only takes effect at the end of the frame. A duplicate therefore still runs the
        // rest of Awake: GOODS_ID is reassigned from its list and billing is started again.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            // Renames the object to the type name, "Platform", giving it a fixed name that other
            // code can address it by.
            gameObject.name = GetType().ToString();
            DontDestroyOnLoad(this);
        }
        GOODS_ID = goods_product_id;
        is_bill_ready = false;

        OnInit();

        AndroidPurchases.StartInAppBilling();

        isAdFree = PlayerPrefs.GetInt("isAdFree", 0) == 0 ? false : true;
    }
	
	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Creates the JNI class handle once; after it is set, the early return makes later calls do
    /// nothing. The method passes Unity's current activity to the Java OnCreate, then quits the
    /// application if the reported package name differs from the expected one. Exceptions are
    /// swallowed. If the constructor itself throws, currentActivity2 stays null and the forwarding
    /// methods below skip their Java calls.
    /// </summary>
    public static void OnInit()
    {
        if (currentActivity2 != null)
        {
            return;
        }

        try
        {
            currentActivity2 = new AndroidJavaClass("com.example.sochounitysdk.SochoUnityActivity");
            if (currentActivity2 != null)
            {
                using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        currentActivity2.CallStatic("OnCreate", activity);
                        string packageName = currentActivity2.Call<string>("getPackageName");
                        if (!packageName.Equals("com.bribero.ZombieHighwayKiller3D"))
                        {
                            Application.Quit();
                        }
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    private void InitHWPay()
    {
    }

    /// <summary>
    /// Checks the pack index against GOODS_ID and asks billing to buy that product. Returning true
    /// only means the request was sent; the result arrives later in onPurcaseSuccess. Example: with
    /// six ids, callBilling(6) logs an error and returns false.
    /// </summary>
    public static bool callBilling(int id)
    {
        if (id < 0 || id >= GOODS_ID.Length)
        {
            Debug.LogError("callBilling error: wrong id");
            return false;
        }

        AndroidPurchases.PurchaseItem(GOODS_ID[id]);
        Debug.Log("callBilling " + id);

        return true;
    }

    /// <summary>
    /// Ignores the product id and returns the price string unchanged.
    /// </summary>
    public static string GetProductInfo(string _product_id, string _price)
    {
        return _price;
    }

    /// <summary>
    /// Linear search that returns the pack index of a product id, or -1 when it is not found.
    /// _goods_id must not be null, because Equals is called on it.
    /// </summary>
    public static int getBuyIdx(string _goods_id)
    {
        for (int i = 0; i < GOODS_ID.Length;i++ )
        {
            if (_goods_id.Equals(GOODS_ID[i]))
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Sets the ready flag that Awake clears.
    /// </summary>
    public void InitPayDone()
    {
        is_bill_ready = true;
    }
    public void PaySuccess(string _goods_id)
    {
    }

    /// <summary>
    /// Sends a text to the Java side. Does nothing when the activity handle was never created.
    /// </summary>
    public static void ToastText(String _str)
    {
        if (currentActivity2 != null)
        {
            currentActivity2.CallStatic("ToastText", _str);
        }
    }
    public void ShowInterstitial()
    {
        if (isAdFree)
        {
            return;
        }

        if (currentActivity2 != null)
        {
            currentActivity2.CallStatic("ShowInterstitial");
        }
    }

    public void DestroyAd()
    {
    }

    /// <summary>
    /// pos takes an AD_POS_* value and type an AD_TYPE_* value. They are boxed into an object array
    /// so that CallStatic passes them as two separate Java arguments.
    /// </summary>
    public void ShowBanner(int pos,int type)
    {
        if (isAdFree)
        {
            return;
        }

        if(currentActivity2!=null)
        {
            object[] p_object = { pos,type };
            currentActivity2.CallStatic("ShowBanner", p_object);
        }
    }

    public void CloseBanner()
    {
        if (isAdFree)
        {
            return;
        }

        if (currentActivity2 != null)
        {
            currentActivity2.CallStatic("CloseBanner");
        }
    }
    public static void OnQuit()
    {
        if (currentActivity2 != null)
        {
            currentActivity2.CallStatic("OnQuit");
        }
    }

    public static AndroidJavaObject currentActivity2;
    public static AndroidJavaClass jc;

    /// <summary>
    /// Only the registered instance clears the static reference. Billing is stopped on every
    /// destroy, duplicates included.
    /// </summary>
    void OnDestroy()
    {
        if(this == instance)
        {
            instance = null;
        }

        AndroidPurchases.StopInAppBilling();
    }

    public void onAndroidCreate(string message)
    {
    }

    /// <summary>
    /// Relays the native close callback to the exit dialog, if one exists.
    /// </summary>
    public void onFullScreenSmallClosed()
    {
        if (UIExitGameDialog.instance != null)
        {
            UIExitGameDialog.instance.onPlatformFullScreenSmallClosed();
        }
    }

    /// <summary>
    /// Maps the returned SKU back to its pack index and passes that index to
    /// GameController.onSuccessBuyMoney. Every pack except index 0 also calls setAdFree first. An
    /// unknown SKU is only logged.
    /// </summary>
    public void onPurcaseSuccess(string purchaseSku)
    {
        Debug.Log("unity: onPurcaseSuccess " + purchaseSku);
        for (int i = 0; i < GOODS_ID.Length; i++)
        {
            if (purchaseSku.Equals(GOODS_ID[i]))
            {
                if (i > 0)
                {
                    setAdFree();
                }
                GameController.onSuccessBuyMoney(i);
                return;
            }
        }
        Debug.LogError("onPurcaseSuccess, but goods id return error");
    }


    /// <summary>
    /// Compares today's date with the stored next bonus date. If they are equal, the bonus is due
    /// as last claimed + 1. If today is earlier, nothing is due, but the day number is still
    /// computed. If today is later, the streak restarts at day 1 with today as the bonus date.
    /// Example: last claimed 3 and stored date today gives day 4; stored date two days ago gives
    /// day 1 and resets last claimed to 0.
    /// </summary>
    public bool canShowDailyBonus()
    {
        bool can_show = false;
        if (DateTime.Now.Date == nextBonusDate.Date)
        {
            nextBonusDayNumber = lastClaimedDailyBonusDayNumber + 1;
            can_show = true;
        }
        else if (DateTime.Now.Date < nextBonusDate.Date)
        {
            can_show = false;
            nextBonusDayNumber = lastClaimedDailyBonusDayNumber + 1;
        }
        else if (DateTime.Now.Date > nextBonusDate.Date)
        {
            nextBonusDayNumber = 1;
            nextBonusDate = DateTime.Now.Date;
            lastClaimedDailyBonusDayNumber = 0;
            can_show = true;
        }

        return can_show;
    }

    public static bool saveCoins(int coins)
    {
        return false;
    }

    public static int readCoins()
    {
        return -1;
    }

    public static void quitGame()
    {
        OnQuit();
    }

    /// <summary>
    /// Combines the readiness check with the static ad-free query. With isFullScreenSmallReady
    /// returning false, the result is false.
    /// </summary>
    public static bool willShowFullScreenSmall()
    {
        return isFullScreenSmallReady() && !getAdFree();
    }

    public static void showFullScreenSmall()
    {
    }

    public static void showFullScreenSmallExit()
    {
    }

    public static bool isFullScreenSmallReady()
    {
        return false;
    }

    public static bool isFullScreenSmallShowing()
    {
        return false;
    }

    public static void hideFullScreenSmall()
    {
    }

    public static bool getAdFree()
    {
        return false;
    }

    public static void setAdFree()
    {
    }

    private static void internalSaveTimeLimitedOffer(bool isCompleteCurrent)
    {
        Debug.Log("save LTD");
    }

    private static int internalGetRemainLimitedTime()
    {
        return 5;
    }

    public static int getRemainLimitedTime()
    {
        return -1;
    }

    /// <summary>
    /// Returns the day number that canShowDailyBonus last computed on the instance. Throws
    /// NullReferenceException when no Platform instance exists.
    /// </summary>
    public static int getDailyBonusDay()
    {
        return instance.nextBonusDayNumber;
    }

    /// <summary>
    /// The static isInit guard makes the body run once per process. launchWaitTime is clamped to at
    /// least 0.1 seconds, so the 0 assigned here ends up as 0.1. The method records the real-time
    /// origin of the offer countdown and takes the remaining seconds from
    /// internalGetRemainLimitedTime, which returns 5.
    /// </summary>
    public static void init()
    {
        if (!isInit)
        {
            isInit = true;
            launchWaitTime = 0;

            Debug.Log("launchWaitTime:" + launchWaitTime);

            if (launchWaitTime < 0.1f)
            {
                launchWaitTime = 0.1f;
            }

            // realtimeSinceStartup ignores Time.timeScale, so pausing does not move this origin.
            limitedStartTime = Time.realtimeSinceStartup;
            remainLimitedTime = internalGetRemainLimitedTime();
            remainLimitedStartTime = remainLimitedTime;

            Debug.Log("remainLimitedTime:" + remainLimitedTime);
        }
    }

    /// <summary>
    /// Restarts the countdown at a full day (86400 s), keeps that as the starting amount and takes
    /// the current real time as the new origin.
    /// </summary>
    public static void startTimeLimitedOffer()
    {
        internalSaveTimeLimitedOffer(false);
        remainLimitedTime = LIMITED_TIME_OFFER_TIME;
        remainLimitedStartTime = remainLimitedTime;
        limitedStartTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// -1 marks that no offer is running.
    /// </summary>
    public static void completeCurrentTimeLimitedOffer()
    {
        internalSaveTimeLimitedOffer(true);
        remainLimitedTime = -1;
    }

    public static void createBilling()
    {
    }

    public static void disableFakeLoading()
    {
    }

    public static void disableFeatureScreen()
    {
    }

    public static void flurryEvent_onBuyCar(int index)
    {
    }

    public static void flurryEvent_onBuyGun(int index)
    {
    }

    public static void flurryEvent_onBuyRocket(int index)
    {
    }

    public static void flurryEvent_onDailyBonus(int day)
    {
    }

    public static void flurryEvent_onEnterGunner(int missionIndex)
    {
    }

    public static void flurryEvent_onEnterGunnerEndless()
    {
    }

    public static void flurryEvent_onEnterHighway(int missionIndex)
    {
    }

    public static void flurryEvent_onEnterHighwayEndless()
    {
    }

    public static void flurryEvent_onExitGunner(int missionIndex, bool isPassed)
    {
    }

    public static void flurryEvent_onExitHighway(int missionIndex, bool isPassed)
    {
    }

    public static void flurryEvent_onUnlockMission(int missionIndex, int qualityType)
    {
    }

    public static void hideFeatureView()
    {
    }

    public static void showFeatureView()
    {
    }

    public static void showFeatureView(FeatureViewPosType type)
    {
    }

    public static void showMoreGames()
    {
    }

    public static void rating()
    {
    }
}
