using UnityEngine;

/// <summary>
/// Главное меню.
/// </summary>
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Скрыть главное меню.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }
}
