/*
 * Localizes a UI Text. The key comes from the inspector or, if that is empty, from the Text's
 * initial content, and the trimmed translation is written at Awake and again on every localize
 * event.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LangProxy : MonoBehaviour
{
    public string key;

    private string translatedText;

    private Text txt;

    private void Awake()
    {
        this.txt = base.GetComponent<Text>();
        if (string.IsNullOrEmpty(this.key))
        {
            this.key = this.txt.text;
        }
        this.translatedText = LocalizationManager.GetTranslation(this.key).Trim();
        this.txt.text = this.translatedText;
        LocalizationManager.OnLocalizeEvent += this.OnLangChange;
    }

    private void OnDestroy()
    {
        // Unsubscribing stops the static event from calling into a destroyed component.
        LocalizationManager.OnLocalizeEvent -= this.OnLangChange;
    }

    private void OnLangChange()
    {
        this.translatedText = LocalizationManager.GetTranslation(this.key).Trim();
        this.txt.text = this.translatedText;
    }
}
