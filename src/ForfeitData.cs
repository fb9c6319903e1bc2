using System.Xml;
using UnityEngine;

/// <summary>
/// Класс данных фанта, который интерпретирует значения из xml в объект.
/// </summary>
[System.Serializable]
public class ForfeitData
{
    /// <summary>
    /// Заголовок фанта.
    /// </summary>
    public string title;
    /// <summary>
    /// Содержание фанта.
    /// </summary>
    public string body;
    /// <summary>
    /// Название файла с картинкой фанта.
    /// </summary>
    public string image;
    /// <summary>
    /// Время, через которое будет показано следующая игра. 
    /// </summary>
    public int time = -1;

    /// <summary>
    /// Конструктор класса, содержащий интерпретацию из xml в объект.
    /// </summary>
    /// <param name="ruXml"> Ветка с текстом на русском языке. </param>
    /// <param name="langXml"> Ветка с текстом для текущего выбранного языка. </param>
    public ForfeitData(XmlNode ruXml, XmlNode langXml)
    {
        // The title and body come from the selected language branch, so both elements must exist
        // there, or a null reference is thrown.
        title = langXml["title"].InnerText;//устанавливаем заголовок опираясь на выбранный язык
        body = langXml["body"].InnerText;//устанавливаем содержание опираясь на выбранный язык
        // Time is read only from the Russian branch and stays -1 when absent; a non-numeric value
        // makes int.Parse throw.
        if (ruXml["time"] != null)
            time = int.Parse(ruXml["time"].InnerText);
        image = ruXml["image"].InnerText;
    }
}
