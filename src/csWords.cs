/// <summary>
/// Keys under which csData saves through ObscuredPrefs.
/// </summary>
public class csWords
{
    public const string CRYPTO = "CRYPTO";
    public const string GEM = "GEM";
    public const string LAST_CHAR = "LAST_CHAR";
    /// <summary>
    /// This key is a prefix: csPay appends the bought character's id, so character 2's flag is
    /// saved under IS_CHARA_UNLOCKED2.
    /// </summary>
    public const string IS_CHARA_UNLOCKED = "IS_CHARA_UNLOCKED";
    public const string RATE = "RATE";
    /// <summary>
    /// SFX and MUSIC hold mute flags, not volumes: csSoundManager saves true when that sound is
    /// turned off.
    /// </summary>
    public const string SFX = "SFX";
    public const string MUSIC = "MUSIC";
    public const string MODE = "MODE";
    public const string NEVER_SHOW_AGAIN = "NEVER_SHOW_AGAIN";
    public const string AD_POPUP_REMOVED = "AD_POPUP_REMOVED";
    public const string HAVE_EVER_SIGN_IN = "HAVE_EVER_SIGN_IN";
    public const string RECORD = "RECORD";
    /// <summary>
    /// csModeZigzag.GameOver raises this only when a run beats it.
    /// </summary>
    public const string ZIGZAG_RECORD = "ZIGZAG_RECORD";
    public const string STEPBACK_RECORD = "STEPBACK_RECORD";
    public const string MEMORY_RECORD = "MEMORY_RECORD";
}
