/*
 * The base of every screen that MenuManager opens; it adds no fields or behaviour of its own.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour {
}
