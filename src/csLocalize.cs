/*
 * When the object awakes, replaces its UILabel's text with the localized string for id.
 */
using UnityEngine;

public class csLocalize : MonoBehaviour
{
    public StringUID id;
    // Use this for initialization
    void Awake()
    {
        UILabel lbl = GetComponent<UILabel>();
        lbl.text = Linguist.Inst.GetString(id);
    }
}
