/*
 * Keeps the interface language in PlayerPrefs under "lang" and announces changes through the
 * static changeLang event, which UI components subscribe to. On first launch Awake picks a
 * language from the system setting.
 */
using UnityEngine;
/// <summary>
/// Управляет языком интерфейса.
/// </summary>
public class LanguageManager : MonoBehaviour {
    /// <summary>
    /// Языки.
    /// </summary>
    public enum Langs
    {
        /// <summary>
        /// Order matters: the integer value of each language indexes per-language arrays elsewhere,
        /// such as FruitButton's fruitNames and maskHeights.
        /// </summary>
        RU,
        EN,
        FR,
        SP,
        DE
    }
    /// <summary>
    /// Событие для изменения языка.
    /// </summary>
    public static System.Action changeLang;
    /// <summary>
    /// Текущий язык интерфейса.
    /// </summary>
    static public Langs Lang
    {
        get
        {
            // Falls back to EN when nothing has been saved yet.
            return (Langs)PlayerPrefs.GetInt("lang", (int)Langs.EN);
        }
        set
        {
            PlayerPrefs.SetInt("lang", (int)value);
            if (changeLang != null) changeLang();
        }
    }

    void Awake()
    {
        // Runs only when no choice is saved; going through the setter stores the key and fires
        // changeLang.
        if (!PlayerPrefs.HasKey("lang"))
        {
            if (Application.systemLanguage == SystemLanguage.German)
            {
                Lang = Langs.DE;
            }else
            if (Application.systemLanguage == SystemLanguage.French)
            {
                Lang = Langs.FR;
            }
            else
            if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                Lang = Langs.SP;
            }
            else
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Belarusian ||
                Application.systemLanguage == SystemLanguage.Ukrainian)
            {
                Lang = Langs.RU;
            }
            else
            {
                Lang = Langs.EN;
            }
        }
    }
}
