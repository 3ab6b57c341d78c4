/*
 * Started by SendMessage with "Gem", it floats the gem 0.3 units up over a quarter second, then
 * deactivates it.
 */
using UnityEngine;

public class csGem : MonoBehaviour
{
    GameObject gemGo;
    Transform gemTf;
    const float easeTime = 0.25f;

    private void Awake()
    {
        gemTf = transform;
        gemGo = gameObject;
    }

    void Gem()
    {
        LeanTween.moveY(gemGo, gemTf.position.y + 0.3f, easeTime).setOnComplete(OnEnd);
    }

    void OnEnd()
    {
        gemGo.SetActive(false);
    }
} 
