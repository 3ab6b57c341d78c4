/*
 * Sets this object's renderer material from mats: entry index at start, then entry 0 or 1 when
 * custom or unlit runs.
 */
using UnityEngine;

public class MaterialChange : MonoBehaviour
{
    public Material[] mats;
    public int index; 

    void Start()
    {
        // index must lie within mats, or the array access throws.
        gameObject.GetComponent<Renderer>().material = mats[index];
    }

    public void custom()
    {
        gameObject.GetComponent<Renderer>().material = mats[0];
    }

    public void unlit()
    {
        gameObject.GetComponent<Renderer>().material = mats[1];
    }
}
