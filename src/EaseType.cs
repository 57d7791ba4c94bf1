/*
 * The easing curves that Easing knows.
 */
public enum EaseType
{
    Linear,
    EaseInQuad,
    EaseOutQuad
}
