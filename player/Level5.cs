using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 5's prefab: the cinema, its side bars, the popcorn mini game and the glasses puzzle.
/// </summary>
public static partial class Screens
{
    public static GameObject CinemaScene()
    {
        return Build.Fill(Build.Screen<CinemaScene>()).gameObject;
    }
}
