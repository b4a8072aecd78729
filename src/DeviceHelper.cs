/*
 * Tells whether the game is running as an iPhone player build.
 */
using UnityEngine;

public static class DeviceHelper
{
    public static bool IsIOSDevice()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }
}
