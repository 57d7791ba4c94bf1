using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level 4's prefab: the washing machine, the clothes, their baskets and the detergents.
/// </summary>
public static partial class Screens
{
    public static GameObject WashingMachineScene()
    {
        return Build.Fill(Build.Screen<WashingMachineScene>()).gameObject;
    }
}
