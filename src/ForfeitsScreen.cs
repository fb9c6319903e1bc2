using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Экран фантов выбранной секции.
/// </summary>
public class ForfeitsScreen : MonoBehaviour
{
    [SerializeField]
    Text title;//заголовок фанта
    [SerializeField]
    Text body;//содержание фанта
    [SerializeField]
    Image image;//картинка фанта

    List<ForfeitData> forfeits = new List<ForfeitData>();//фанты секции
    ForfeitData current;//текущий фант
    float shownTime;//секунд на экране

    /// <summary>
    /// Показать экран и случайный фант секции.
    /// </summary>
    public void Show(int level)
    {
        gameObject.SetActive(true);
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(Resources.Load<TextAsset>("forfeits").text);
        forfeits.Clear();
        foreach (XmlNode forfeit in xml.SelectNodes("/forfeits/section[@level='" + level + "']/forfeit"))
            forfeits.Add(new ForfeitData(forfeit["RU"], forfeit[LanguageManager.Lang.ToString()]));
        current = null;
        Next();
    }
    /// <summary>
    /// Показать случайный фант секции, кроме текущего.
    /// </summary>
    void Next()
    {
        int i = Random.Range(0, current == null ? forfeits.Count : forfeits.Count - 1);
        if (current != null && i >= forfeits.IndexOf(current)) i++;
        current = forfeits[i];
        shownTime = 0;
        title.text = current.title;
        body.text = current.body;
        image.sprite = Resources.Load<Sprite>(current.image);
    }

    void Update()
    {
        //если у фанта есть время, по его истечении показываем другой
        if (current != null && current.time != -1)
        {
            shownTime += Time.deltaTime;
            if (shownTime >= current.time)
                Next();
        }
    }
}
