/*
 * Button handlers that each open a fixed external web page with Application.OpenURL; they keep no
 * state and need no call order.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class csDeveloper : MonoBehaviour {
    
    public void Homepage() {
        Application.OpenURL("http://studio.example/home");
    }

    public void TwitterBtn() {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public void FacebookBtn() {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void InstaBtn() {
        Application.OpenURL("https://instagram.com/examplestudio");
    }
}
