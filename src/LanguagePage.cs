using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This class handles the changing of languages and updates the ui accordingly.
/// </summary>
public class LanguagePage : MonoBehaviour {

    public GameObject parent;
    public Text languageTitle;

    public Sprite selectedLanguageButtonSprite;
    public Sprite deselectedLanguageButtonSprite;

    /// <summary>
    /// Each button's name is the language key given to Localize, and each needs children
    /// "Button_Background", "Button_Text" and "Flag/Flag_Background".
    /// </summary>
    public GameObject[] buttons;

    public Color selectedTextColor;
    public Color deSelectedTextColor;
    public Color selectedFlagBg;
    public Color deSelectedFlagBg;
    

    void Start() {
        // At start the current language is matched by button name, since no button reference is
        // known yet.
        SelectAndDeselect(Localize.currentLanguage);
    }
    /// <summary>
    /// Changes the language of the game based on the
    /// language chosen by the user and update ui
    /// </summary>
    /// <param name="g">Gameobject of the button that was clicked</param>
    public void ChangeLanguage(GameObject g) {
        // The language must change before "language" is read, so the title shows the newly chosen
        // language.
        Localize.Instance.ChangeLanguage(g.name);
        languageTitle.text = Localize.Instance.GetTextValue("language");
        SelectAndDeselect(g);
    }
    /// <summary>
    /// Updates ui and selects and deselects the buttons
    /// </summary>
    /// <param name="selectedButton">The selected button to be made active</param>
    private void SelectAndDeselect(GameObject selectedButton) {

        for (int i = 0; i < buttons.Length; i++) {
            GameObject currentGObject = buttons[i];

            // Matches by object reference; a button outside the array leaves every entry
            // deselected.
            if (selectedButton == currentGObject) {
                Image bg = currentGObject.transform.FindChild("Button_Background").gameObject.GetComponent<Image>();
                currentGObject.transform.FindChild("Button_Text").gameObject.GetComponent<Text>().color = selectedTextColor;
                currentGObject.transform.FindChild("Flag").transform.FindChild("Flag_Background").gameObject.GetComponent<Image>().color = selectedFlagBg;

                bg.sprite = selectedLanguageButtonSprite;
            }
            else {
                Image bg = currentGObject.transform.FindChild("Button_Background").gameObject.GetComponent<Image>();
                currentGObject.transform.FindChild("Button_Text").gameObject.GetComponent<Text>().color = deSelectedTextColor;
                currentGObject.transform.FindChild("Flag").transform.FindChild("Flag_Background").gameObject.GetComponent<Image>().color = deSelectedFlagBg;

                bg.sprite = deselectedLanguageButtonSprite;
            }
        }
    }
    /// <summary>
    /// Overload with string as parameter which is name of the button
    /// </summary>
    /// <param name="selectedButtonName">Name of the selected button to be made active</param>
    private void SelectAndDeselect(string selectedButtonName) {

        for (int i = 0; i < buttons.Length; i++) {
            GameObject currentGObject = buttons[i];

            // Matches by name; if no button name equals the language, every entry shows
            // deselected.
            if (selectedButtonName == currentGObject.name) {
                Image bg = currentGObject.transform.FindChild("Button_Background").gameObject.GetComponent<Image>();
                currentGObject.transform.FindChild("Button_Text").gameObject.GetComponent<Text>().color = selectedTextColor;
                currentGObject.transform.FindChild("Flag").transform.FindChild("Flag_Background").gameObject.GetComponent<Image>().color = selectedFlagBg;

                bg.sprite = selectedLanguageButtonSprite;
            }
            else {
                Image bg = currentGObject.transform.FindChild("Button_Background").gameObject.GetComponent<Image>();
                currentGObject.transform.FindChild("Button_Text").gameObject.GetComponent<Text>().color = deSelectedTextColor;
                currentGObject.transform.FindChild("Flag").transform.FindChild("Flag_Background").gameObject.GetComponent<Image>().color = deSelectedFlagBg;

                bg.sprite = deselectedLanguageButtonSprite;
            }
        }
    }
}
