/// <summary>
/// The scene the player is in: each world is one scene.
/// </summary>
public static class SceneExtension
{
    /// <summary>
    /// The current world's name.
    /// </summary>
    public static string SceneName
    {
        get { return RefManager.Instance.GetProperty(GameMgr.Instance.AtWorld, ref RefWorld.cacheMap).Name; }
    }
}
