/*
 * Holds the app's package name and picks a localized retry message; Inst stays null until Awake
 * has run.
 */
using UnityEngine;

public class csInfo : MonoBehaviour
{
    private const string pkgName = "com.bririfen.dogcrossystair";
    private static csInfo inst;

    public string PKGName
    {
        get { return pkgName; }
    }

    public static csInfo Inst
    {
        get { return inst; }
    }
    void Awake()
    {
        inst = this;
    }

    public string GetReadyToAD()
    {
        // Every language other than English gets the non-English message.
        return (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "After a moment, please try again" : "잠시 후에 다시 시도해주세요";

    }
}
