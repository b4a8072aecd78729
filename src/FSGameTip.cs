using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The one tip: shows a text on the top bar's "Tip" label for a few seconds.
/// </summary>
public class FSGameTip
{
    private const float SHOW_TIME = 2f;

    private static FSGameTip instance;

    private Tween hideTween;

    public static FSGameTip GetInstance()
    {
        if (instance == null)
        {
            instance = new FSGameTip();
        }
        return instance;
    }

    public void ShowTip(MsgType type)
    {
        ShowTip(LocalizationManager.GetTranslation(type.ToString()));
    }

    public void ShowTip(string text)
    {
        Debug.Log("Tip: " + text);
        GameObject tip = UICtrl.Root.Find("TopDataWindow/Tip").gameObject;
        tip.GetComponent<Text>().text = text;
        tip.SetActive(true);
        hideTween.Kill();
        hideTween = DOTween.Sequence().AppendInterval(SHOW_TIME).AppendCallback(() => tip.SetActive(false));
    }
}
