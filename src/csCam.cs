/*
 * Empty component: Start and Update do nothing, so attaching it has no effect.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class csCam : MonoBehaviour {

    void Start () {
    }
	
	void Update () {
    }
}
