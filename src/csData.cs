/*
 * Keeps the player's saved data through scene loads and wraps ObscuredPrefs storage. On first
 * launch it creates an encryption key and seeds default values. It also picks Korean or English
 * text from the system language. The gem count is cached in memory, and each change notifies
 * csGameManager so it can refresh. Awake must run before Start, because Start reads values that
 * Awake may just have written.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class csData : MonoBehaviour
{
    [HideInInspector] public bool isReviewed;
    [HideInInspector] public bool isSFXMute, isMscMute;
    private ObscuredInt gem;
    [HideInInspector] public float adTime;
    private static csData inst;
    private ObscuredInt prizePrice = 100;

    /// <summary>
    /// Falls back to a scene search when the property is read before Awake has assigned the
    /// instance.
    /// </summary>
    public static csData Inst
    {
        get
        {
            if (inst == null)
            {
                inst = FindObjectOfType<csData>();
            }
            return inst;
        }
    }

    /// <summary>
    /// Every assignment pushes the new count to csGameManager when one exists, so callers never
    /// need to refresh the display themselves.
    /// </summary>
    public int Gem
    {
        get { return gem; }
        set
        {
            gem = value;
            if (csGameManager.Inst)
            {
                csGameManager.Inst.GemUpdate();
            }
        }
    }

    public int PrizePrice
    {
        get { return prizePrice; }
    }

    private void Awake()
    {
        inst = this;
        DontDestroyOnLoad(gameObject);

        // This read happens before CryptoKey is assigned below; the device identifier becomes the
        // key only when the stored value is empty.
        String key = GetString(csWords.CRYPTO);
        if (key.Equals(string.Empty))
        {
            key = SystemInfo.deviceUniqueIdentifier;
            Set(csWords.CRYPTO, key);
        }
        ObscuredPrefs.CryptoKey = key;

        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            Linguist.Inst.SetLanguage(LanguageUID.KOREAN);
        }
        else
        {
            Linguist.Inst.SetLanguage(LanguageUID.ENGLISH);
        }

        // The INITIALIZE flag is set before Default runs, so the starting gems are granted once
        // per stored data set.
        if (GetInt("INITIALIZE") == 0)
        {
            Set("INITIALIZE", 1);
            Default();
        }
    }

    private void Start()
    {
        // This reloads gem from storage and overwrites the in-memory value, so the Default grant
        // only survives because it was saved first.
        gem = GetInt(csWords.GEM);
        
        isReviewed = GetBool(csWords.RATE);
        isSFXMute  = GetBool(csWords.SFX);
        isMscMute  = GetBool(csWords.MUSIC);
    }
    
    private void Default()
    {
        // On a fresh install gem starts at 0, so it becomes 7 and is saved.
        gem += 7;
        Set(csWords.GEM, gem);
    
        Set(csWords.LAST_CHAR, 2);
        // The key is IS_CHARA_UNLOCKED with 2 appended, which matches LAST_CHAR, so the
        // preselected character is unlocked.
        Set(csWords.IS_CHARA_UNLOCKED + 2, true);
    }

    public void Set(string key, int value)
    {
        ObscuredPrefs.SetInt(key, value);
    }

    public void Set(string key, string value)
    {
        ObscuredPrefs.SetString(key, value);
    }

    public void Set(string key, float value)
    {
        ObscuredPrefs.SetFloat(key, value);
    }

    public void Set(string key, bool boolean)
    {
        ObscuredPrefs.SetBool(key, boolean);
    }

    public int GetInt(string key)
    {
        return ObscuredPrefs.GetInt(key);
    }

    public float GetFloat(string key)
    {
        return ObscuredPrefs.GetFloat(key);
    }

    public string GetString(string key)
    {
        return ObscuredPrefs.GetString(key);
    }

    public bool GetBool(string key)
    {
        return ObscuredPrefs.GetBool(key);
    }

    /// <summary>
    /// Only removes the stored entry; cached fields such as gem keep their values.
    /// </summary>
    public void Delete(string key)
    {
        ObscuredPrefs.DeleteKey(key);
    }

    public static ObscuredFloat gemChance = 0.015f;
}
