/*
 * Polls the particle system, children included, every half second and deactivates the object once
 * nothing is alive. Deactivation stops the coroutine, and each re-enable starts a fresh check, so
 * the object can be reused.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class csAutoDestructShuriken : MonoBehaviour {

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        if (ps == null)
        {
            ps = this.GetComponent<ParticleSystem>();
        }
        while (ps != null)
        {
            yield return new WaitForSeconds(0.5f);
            if (!ps.IsAlive(true))
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    private ParticleSystem ps;
}
