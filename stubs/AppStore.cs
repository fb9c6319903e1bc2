// Замена биллинга магазина приложений: покупка не оплачена, пока тест сам не скажет иначе.
public static class AppStore
{
    internal static bool answerPaid;

    /// <summary>
    /// Купить продукт; true - оплачено.
    /// </summary>
    public static bool Buy(string productId)
    {
        return answerPaid;
    }
}
