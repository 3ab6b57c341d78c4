/*
 * Shows a Google +1 button, created the first time ShowBtn is called and reused after that; Inst
 * is set only once Awake has run.
 */
using UnityEngine;

public class csGooglePlusButton : MonoBehaviour
{
    #region Singleton
    private static csGooglePlusButton inst;
    public static csGooglePlusButton Inst
    {
        get { return inst; }
    }
    #endregion

    private AN_PlusButton PlusButton;

    void Awake()
    {
        inst = this;
    }
    void Start()
    {
    }
    public void ShowBtn()
    {
        // Built once from a URL made with csInfo's package name and anchored upper-left; later
        // calls reuse it.
        if (PlusButton == null)
        {
            string url = "https://market.android.com/details?id=" + csInfo.Inst.PKGName;
            PlusButton = new AN_PlusButton(url, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
            PlusButton.SetGravity(TextAnchor.UpperLeft);
        }

        // Show is skipped when the button is already visible.
        if (!PlusButton.IsShowed)
        {
            PlusButton.Show();
        }
    }
}
