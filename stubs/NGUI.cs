// Stand-in for the NGUI user-interface library: labels, sprites, panels, the UI camera and
// BetterList, as far as the game uses them. Nothing is drawn.
using UnityEngine;
using System.Collections.Generic;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion;
    public Vector2 clipOffset;
}

public class UICamera : MonoBehaviour
{
    // The camera of the UI, on the object that carries UICamera.
    public static Camera mainCamera
    {
        get
        {
            UICamera ui = FindObjectOfType<UICamera>();
            return ui ? ui.GetComponent<Camera>() : null;
        }
    }
}

public class BetterList<T>
{
    private readonly List<T> items = new List<T>();

    public int size { get { return items.Count; } }
    public T this[int i] { get { return items[i]; } set { items[i] = value; } }
    public void Add(T item) { items.Add(item); }
    // Removes the first equal item.
    public bool Remove(T item) { return items.Remove(item); }
}
