/*
 * Serializable tween settings holding the duration, start delay and easing type, editable in the
 * Inspector.
 */
using UnityEngine;

[System.Serializable]
public class TransitionParams {
    public float duration;
  
    public float delay;
    public EaseType easing;
}
