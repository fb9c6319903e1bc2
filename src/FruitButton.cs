using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Отвечает за кнопку секции. 
/// </summary>
public class FruitButton : MonoBehaviour
{
    /// <summary>
    /// Ширина маски, которая расширяется в зависимости от длины заголовка секции для текущего языка. 
    /// </summary>
    const int MASK_WIDTH = 300;

    /// <summary>
    /// Level 2 and 3 sections are locked until the full version is bought.
    /// </summary>
    [SerializeField]
    int level;//уровень доступа к секции
    [SerializeField]
    GameObject[] sectionNames;//названия секции
    [SerializeField]
    GameObject[] sectionNamesNonActive;//названия секции (недоступная версия)
    /// <summary>
    /// The per-language arrays are indexed by the Langs value, so each needs five entries in enum
    /// order: RU, EN, FR, SP, DE.
    /// </summary>
    [SerializeField]
    string[] fruitNames;//список названий для каждого языка
    [SerializeField]
    int[] maskHeights;//список высот для каждого языка
    [SerializeField]
    int[] maskHeightsNonActive;//список высот для каждого языка (недоступная версия)
    [SerializeField]
    ForfeitsScreen forfeitsScreen;//окно фантов
    [SerializeField]
    MainMenu mainMenu;//главное меню на случай если значения рейтинга обновятся
    [SerializeField]
    Text fruitName;//текст названия секции
    [SerializeField]
    Image sectionMask;//маска текста
    [SerializeField]
    Image fruitImage;//картинка для секции
    [SerializeField]
    Sprite nonActiveSprite;//картинка для секции (недоступная версия)

    /// <summary>
    /// Filled only by Locked, so it holds the original sprite that is restored when the section
    /// unlocks.
    /// </summary>
    Sprite activeSprite;//картинка для секции (текущая)

    [SerializeField]
    Color32 nonActiveColor;//цвет текста (недоступная версия)

    Color32 activeColor;//цвет текста (текущий)
    /// <summary>
    /// Секция заблокирована.
    /// </summary>
    bool isLocked;

    // Use this for initialization
    private void Start()
    {
        //деактивируем все секции
        for (int s = 0; s < sectionNames.Length; s++)
        {
            sectionNames[s].SetActive(false);
        }
        // Start hides only the unlocked names; the locked-name objects are never hidden here, so
        // OnChangeLang has to switch them.
        isLocked = false;
        //если полная версия не куплена
        if (!UserData.isFullVersion)
        {
            //еси уровень доступа 2 или 3, блокируем доступ, переопределяем картинку на заблокированную, переопределяем название на заблокированное
            if (level == 2 || level == 3)
            {
                isLocked = true;
                Locked();
                // The unlock handler is subscribed only for sections that were locked, which is
                // why UnLocked also checks isLocked.
                Purchaser.BuyFullVersion += UnLocked;
            }
        }
        LanguageManager.changeLang += OnChangeLang;
        OnChangeLang();
        gameObject.GetComponent<Button>().onClick.AddListener(OnClick);
    }
    /// <summary>
    /// Отписаться от событий при уничтожении кнопки.
    /// </summary>
    void OnDestroy()
    {
        LanguageManager.changeLang -= OnChangeLang;
        Purchaser.BuyFullVersion -= UnLocked;
    }
    /// <summary>
    /// Применить параметры для версии на которую нет прав доступа.
    /// </summary>
    void Locked()
    {
        // The current look is saved before it is overwritten, so it must run before the sprite and
        // colour are changed.
        activeSprite = fruitImage.sprite;
        activeColor = fruitName.color;
        fruitImage.sprite = nonActiveSprite;
        fruitName.color = nonActiveColor;
    }
    /// <summary>
    /// Открыть права доступа к секции при покупке полной версии.
    /// </summary>
    public void UnLocked()
    {
        if (!isLocked) return;
        fruitImage.sprite = activeSprite;
        fruitName.color = activeColor;
        // The locked names are hidden before the flag is cleared, because afterwards OnChangeLang
        // switches only the unlocked set.
        for (int s = 0; s < sectionNamesNonActive.Length; s++)
        {
            sectionNamesNonActive[s].SetActive(false);
        }
        isLocked = false;
        OnChangeLang();
    }
    /// <summary>
    /// Обновить текстовые данные исходя из текущего языка.
    /// </summary>
    void OnChangeLang()
    {
        GameObject[] _sectionNames;
        int[] _maskHeights;
        //если секция закрыта, назначаем закрытую версию названий
        if (isLocked)
        {
            _sectionNames = sectionNamesNonActive;
            _maskHeights = maskHeightsNonActive;
        }
        else
        {
            //если секция доступна, назначаем доступную версию названий
            _sectionNames = sectionNames;
            _maskHeights = maskHeights;
        }
        //деактивируем все названия текущей секции
        for (int s = 0; s < _sectionNames.Length; s++)
            _sectionNames[s].SetActive(false);
        //активируем название текущей секции
        _sectionNames[(int)LanguageManager.Lang].SetActive(true);
        //переопределяем название секции
        fruitName.text = fruitNames[(int)LanguageManager.Lang];
        //переопределяем высоту маски
        sectionMask.rectTransform.sizeDelta = new Vector2(MASK_WIDTH, _maskHeights[(int)LanguageManager.Lang]);
    }
    /// <summary>
    /// Событие срабатывает при нажатии на кнопку.
    /// </summary>
    public void OnClick()
    {
        //если секция закрыта
        if (isLocked)
        {
            //показываем окно для покупки полной версии
            Purchaser.Instance.BuyProductID(Purchaser.ProVersion);
        }
        else
        {
            //если секция открыта, то скрываем главное меню
            mainMenu.Close();
            //и перемещаем на экран секции
            forfeitsScreen.Show(level);
        }
    }
}
