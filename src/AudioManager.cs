using LorraVia.Bundles.Internal;
using UnityEngine;

/// <summary>
/// Named sounds of the serving line, played through AudioMgr.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// A waiter this close to the delivery point is heard.
    /// </summary>
    private const float NEAR_DISTANCE = 5f;

    /// <summary>
    /// Seconds between two footstep sounds, however many waiters walk.
    /// </summary>
    private const float INTERVAL = 0.5f;

    private float lastTime = -INTERVAL;

    public void WaiterMoveEffect(float distance)
    {
        if (distance <= NEAR_DISTANCE && Time.time - lastTime >= INTERVAL)
        {
            lastTime = Time.time;
            AudioMgr.PlayAudio("WaiterMove");
        }
    }
}
