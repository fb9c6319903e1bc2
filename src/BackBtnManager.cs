using UnityEngine;

/// <summary>
/// Отслеживает нажатие на кнопку назад на устройстве и срабатывает соответствующим образом.
/// </summary>
public class BackBtnManager : MonoBehaviour {

    /// <summary>
    /// Окно оценки.
    /// </summary>
    public GameObject rateWindow;
    /// <summary>
    /// Окно выбора языка.
    /// </summary>
    public GameObject langWindow;
    /// <summary>
    /// Окно фантов.
    /// </summary>
    public GameObject forfeit;
    /// <summary>
    /// Главное меню.
    /// </summary>
    public GameObject mainMenu;
    /// <summary>
    /// Окно инструкции.
    /// </summary>
    public GameObject instruction;

    /// <summary>
    /// Only one window closes per press, in priority order: rate, then language, then forfeits,
    /// then instruction; quitting happens only when none is open.
    /// </summary>
    private void Update()
    {
        //если нажата кнопка назад
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            //если открыли окно рейтинга, закрываем окно рейтинга
            if (rateWindow.activeSelf)
                rateWindow.SetActive(false);
            //если открыли окно языка, закрываем окно языка
            else if (langWindow.activeSelf)
                langWindow.SetActive(false);
            //если игра запущена, закрываем игру, возвращаемся в меню
            else if (forfeit.activeSelf)
            {
                // Hiding the forfeit screen without reshowing the menu would leave no visible
                // screen.
                forfeit.SetActive(false);
                mainMenu.SetActive(true);
            }
            //если открыли инструкцию, то закрываем её, возвращаемся в меню
            else if (instruction.activeSelf)
            {
                instruction.SetActive(false);
                mainMenu.SetActive(true);
            }
            //иначе закрываем приложение
            else
            {
                // Application.Quit has no effect in the editor.
                Application.Quit();
            }
        }
    }
}
