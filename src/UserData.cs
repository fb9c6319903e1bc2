/// <summary>
/// Данные пользователя.
/// </summary>
public static class UserData
{
    /// <summary>
    /// Куплена ли полная версия (устанавливает только Purchaser после оплаты).
    /// </summary>
    public static bool isFullVersion { get; internal set; }
}
