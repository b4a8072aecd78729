using UnityEngine;

/// <summary>
/// Sprite loader: "Sprite/&lt;name&gt;" from Resources.
/// </summary>
public static class ResCenter
{
    public static Sprite GetSprite(string name, bool isCommon)
    {
        return Resources.Load<Sprite>("Sprite/" + name);
    }
}
