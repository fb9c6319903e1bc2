using UnityEngine;

/// <summary>
/// Покупки в магазине приложений.
/// </summary>
public class Purchaser : MonoBehaviour
{
    /// <summary>
    /// Экземпляр на сцене.
    /// </summary>
    public static Purchaser Instance;
    /// <summary>
    /// Идентификатор полной версии.
    /// </summary>
    public const string ProVersion = "full_version";
    /// <summary>
    /// Событие покупки полной версии.
    /// </summary>
    public static System.Action BuyFullVersion;

    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// Купить продукт в магазине.
    /// </summary>
    public void BuyProductID(string productId)
    {
        //если магазин не получил оплату, ничего не меняем
        if (!AppStore.Buy(productId))
        {
            Debug.Log("Покупка не оплачена: " + productId);
            return;
        }
        if (productId == ProVersion)
        {
            UserData.isFullVersion = true;
            if (BuyFullVersion != null) BuyFullVersion();
        }
    }
}
