/*
 * Each display object enlarges its cu_cat child while a Detector-tagged collider overlaps it. On
 * entry it also reports its numeric ID to csGameManager.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class csDisplayer : MonoBehaviour {

    private int id;
    private Transform rootTf;
    private csGameManager mngSc;
    private const string dStr = "Detector";

    private void Awake() {
        mngSc = FindObjectOfType<csGameManager>();
        rootTf = transform.FindChild("cu_cat");
    }

    private void Start() {
        // The ID comes from the GameObject's name, so the name must be an integer string or
        // int.Parse throws.
        id = int.Parse(name);
    }

    private void OnTriggerEnter(Collider col) {
        if (col.tag.Equals(dStr)) {
            // The child is scaled up to 720 on entry, and exit below restores it to 540.
            rootTf.localScale = Vector3.one * 720f;
            mngSc.SetID(id);
        }
    }

    private void OnTriggerExit(Collider col) {
        if (col.tag.Equals(dStr)) {
            rootTf.localScale = Vector3.one * 540f;
        }
    }
}
