using UnityEngine;

public static class Vibration
{
    /// <summary> Vibrates the device when vibration is on; the device decides how long. </summary>
    public static void Vibrate(long milliseconds)
    {
        if (GameSettings.IsVibroEnabled())
            Handheld.Vibrate();
    }
}
