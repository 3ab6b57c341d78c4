using UnityEngine;

/// <summary>
/// Billing: connects to the store at start; BuyCash buys product 0 and, once it is paid, unlocks
/// the cat.
/// </summary>
public class csPay : MonoBehaviour
{
    private static csPay inst;
    public static csPay Inst
    {
        get { return inst; }
    }

    [HideInInspector] public bool isInited;
    public string[] consumableProductID = { "unlock_cat" };
    private int buyID;

    void Awake()
    {
        inst = this;
        AndroidInAppPurchaseManager.Client.Connect(OnBillingSetUp);
    }

    void OnBillingSetUp(bool success)
    {
        isInited = success;
    }

    public void BuyCash(int id)
    {
        buyID = id;
        AndroidInAppPurchaseManager.Client.Purchase(consumableProductID[0], OnPurchased);
    }

    void OnPurchased(bool success)
    {
        if (success)
        {
            csData.Inst.Set(csWords.IS_CHARA_UNLOCKED + buyID, true);
        }
    }
}
