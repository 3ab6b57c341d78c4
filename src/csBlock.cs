using UnityEngine;

public class csBlock : MonoBehaviour
{
    private Transform catTf;
    private Transform blockTf;
    private GameObject blockGo;
    private const string hidingStr = "Hiding";
    private const string playerTagStr = "Player";

    private void Awake()
    {
        blockGo = gameObject;
        blockTf = transform;
    }

    private void OnEnable()
    {
        StartCoroutine(hidingStr);
    }

    System.Collections.IEnumerator Hiding()
    {
        // Waits a frame so Start has set catTf before the first position check.
        yield return new WaitForEndOfFrame();
        // Only polls while in JUMP or ZIGZAG mode; in any other mode the coroutine ends and
        // the block stays active.
        while (csGameManager.Inst.mode == csGameManager.MODE.JUMP || csGameManager.Inst.mode == csGameManager.MODE.ZIGZAG)
        {
            // Hidden once the player is at least 2 units past it on x, e.g. player at 10 and block
            // at 8.
            if (catTf.position.x - blockTf.position.x >= 2f)
            {
                blockGo.SetActive(false);
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void Start() {
        GameObject plrGo = GameObject.FindWithTag(playerTagStr);
        catTf = plrGo.transform;
    }
}
