using UnityEngine;

/// <summary>
/// On the main camera: sets the orthographic size and, while following, keeps the camera at its
/// offset from the target each LateUpdate.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    [HideInInspector] public Transform camTf;

    private Vector3 offset;
    private bool follow;

    void Awake()
    {
        camTf = transform;
    }

    public void Set(float size, bool follow)
    {
        GetComponent<Camera>().orthographicSize = size;
        this.follow = follow;
        offset = camTf.position - target.position;
    }

    /// <summary>
    /// The memory route turns between +x and +z, so the camera looks from the side between them.
    /// </summary>
    public void SetMemory()
    {
        camTf.position = target.position + new Vector3(-3.5f, 3.66f, -3.5f);
    }

    public void Stop()
    {
        follow = false;
    }

    void LateUpdate()
    {
        if (follow && target) camTf.position = target.position + offset;
    }
}
