/*
 * Floating score popup: each time its object is enabled, it rises 50 units from its current local
 * Y over half a second with an ease-out curve, then deactivates itself so it can be enabled again.
 */
using UnityEngine;

public class csHUD : MonoBehaviour
{
    private UILabel lbl;
    private Transform tf;
    private GameObject go;
  
    private const string perfectStr = "PERFECT+";
    private const string normalStr = "+";

    private readonly Color perfect = Color.yellow;
    private readonly Color white = Color.white;

    private readonly LeanTweenType easeType = LeanTweenType.easeOutQuad;

    void Awake()
    {
        lbl = GetComponent<UILabel>();
        tf = transform;
        go = gameObject;
    }
    void SetLabel(int score)
    {
        // Only 3 (yellow, "PERFECT+3") and 1 (white, "+1") are handled; any other score keeps the
        // label's previous text and color.
        switch (score)
        {
            case 3:
                lbl.color = perfect;
                lbl.text = perfectStr + score;
                break;
            case 1:
                lbl.color = white;
                lbl.text = normalStr + score;
                break;
        }
    }

    void OnEnable()
    {
        float curY = tf.localPosition.y;

        LeanTween.moveLocalY(go, curY + 50f, 0.5f).
            setEase(easeType).setOnComplete(OnEnd);
    }
    void OnEnd()
    {
        gameObject.SetActive(false);
    }
}
