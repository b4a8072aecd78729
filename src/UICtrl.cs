using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The UI root that windows and panels sit under, made from "UI/Canvas" on first use.
/// </summary>
public static class UICtrl
{
    private static Transform root;

    public static Transform Root
    {
        get
        {
            if (root == null)
            {
                root = Object.Instantiate(Resources.Load<GameObject>("UI/Canvas")).transform;
                root.name = "Canvas";
            }
            return root;
        }
    }

    /// <summary>
    /// Reference height of the canvas layout.
    /// </summary>
    public static float StdHeight
    {
        get { return Root.GetComponent<CanvasScaler>().referenceResolution.y; }
    }

    public static void CloseProgressWindow<T>(BaseWindowWrapper<T> window) where T : BaseWindowWrapper<T>, new()
    {
        window.Close();
    }
}
