using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localizes the Text on this game object, using the game object's name as the key.
/// The text is updated in start, so when it's attached it automatically updates it.
/// </summary>
public class UILocalization : MonoBehaviour
{
    /// <summary>
    /// Runs only once, so the text does not follow a later language change.
    /// </summary>
    void Start(){
        if (Localize.Instance != null)
            gameObject.GetComponent<Text>().text = Localize.Instance.GetTextValue(gameObject.name);
    }
}
