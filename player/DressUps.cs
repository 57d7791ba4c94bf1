using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Levels 3 and 6: the jogging and the date dress-up, one DressUp screen with each level's garments.
/// </summary>
public static partial class Screens
{
    public static GameObject JoggingDressUpScene()
    {
        return Build.Fill(Build.Screen<DressUp>()).gameObject;
    }

    public static GameObject DateDressUpScene()
    {
        return Build.Fill(Build.Screen<DressUp>()).gameObject;
    }
}
