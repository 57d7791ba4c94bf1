using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 2's prefab: the room to clean, with its items, drawers, bin and places, and the clock.
/// </summary>
public static partial class Screens
{
    public static GameObject RoomCleaningScene()
    {
        return Build.Fill(Build.Screen<RoomCleaningScene>()).gameObject;
    }
}
