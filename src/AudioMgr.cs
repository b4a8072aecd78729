using UnityEngine;

/// <summary>
/// The one audio entry: plays the clip "Audio/&lt;name&gt;". "Play_Music_Effect" messages come here too.
/// </summary>
public static class AudioMgr
{
    public static void PlayAudio(string name)
    {
        AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>("Audio/" + name), Vector3.zero);
    }

    public static void OnPlayMsg(object[] _objs)
    {
        PlayAudio((string)_objs[0]);
    }
}
