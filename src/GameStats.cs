/*
 * The player's progress and settings, kept as the strings "True" and "False". It lives in memory
 * with the GameManager; nothing saves it.
 */
[System.Serializable]
public class GameStats
{
    public string IsSoundOn = "True";
    public string AdsRemoved = "False";
    public string IsLevel2locked = "True";
    public string IsLevel3locked = "True";
    public string IsLevel4locked = "True";
    public string IsLevel5locked = "True";
    public string IsLevel6locked = "True";
    public string JoggingItemLocked = "True";
    public string DateItemLocked = "True";
    public string CinemaItemLocked = "True";

    public void UnlockAllDecorations()
    {
        JoggingItemLocked = "False";
        DateItemLocked = "False";
        CinemaItemLocked = "False";
    }

    public void UnlockAllLevels()
    {
        IsLevel2locked = "False";
        IsLevel3locked = "False";
        IsLevel4locked = "False";
        IsLevel5locked = "False";
        IsLevel6locked = "False";
    }

    public void UnlockEverything()
    {
        UnlockAllDecorations();
        UnlockAllLevels();
        AdsRemoved = "True";
    }
}
