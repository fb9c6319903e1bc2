/*
 * Loads this button's normal and pressed sprites for the current interface language, and reloads
 * them whenever LanguageManager raises changeLang.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangBtn : MonoBehaviour {
    [SerializeField]
    Button btn;
    [SerializeField]
    Image sprite;

    // Use this for initialization
    void Start()
    {
        LanguageManager.changeLang += OnChangeLang;
        OnChangeLang();
    }

    void OnDestroy()
    {
        LanguageManager.changeLang -= OnChangeLang;
    }

    void OnChangeLang()
    {
        SpriteState ss = new SpriteState();
        // Sprite names are built from the enum name, so Langs.DE loads "DE_btn_pressed" from a
        // Resources folder.
        ss.pressedSprite = Resources.Load<Sprite>(LanguageManager.Lang.ToString() + "_btn_pressed");
        btn.spriteState = ss;
        sprite.sprite = Resources.Load<Sprite>(LanguageManager.Lang.ToString() + "_btn");
    }
}
