/*
 * What a tween does at its end: stop, start again from the beginning, or turn back.
 */
public enum TweenType
{
    Once,
    Loop,
    PingPong
}
