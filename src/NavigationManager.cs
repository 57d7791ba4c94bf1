/*
 * Holds a dictionary from string keys to non-generic Stack objects, initially empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NavigationManager
{
    public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();
}
