/*
 * Step-back mode: the player holds the screen to walk backward, then releases to run forward, and
 * must walk back the same distance as the gap to the next block. Preset lays out eight blocks, and
 * CreateBlock moves the last block forward by a random gap. ModeInput tracks the hold and starts
 * the Release run, Judge scores the walked distance, and StepBackArrange moves the origin onto the
 * reached block. xBlockList[0] is the block the player stands on and xBlockList[1] is the target;
 * the distance field carries the result from ModeInput to Judge.
 */
using UnityEngine;
using System.Collections;

public class csModeBackStep : MonoBehaviour
{
    private float backstepSpd = 1f;
    private float runSpeed = 1.5f;

    private float holdTime;
    private float distance;

    private Vector3 structVec = Vector3.zero;
    private float[] xBlockList;
    public float[] XBlockList
    {
        get { return xBlockList; }
    }

    private bool isClicked;

    public void Preset()
    {
        GameObject labelGo = GameObject.Find("LeftHandTutorLabel");
        UILabel leftHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("RightHandTutorLabel");
        UILabel rightHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("CurrentModeLbl");
        UILabel currentModeLbl = labelGo.GetComponent<UILabel>();

        // Index 0 holds the current block's x and index 1 the target block's x.
        xBlockList = new float[2];
        csGameManager.Inst.BlockList = new BetterList<GameObject>();

        csGameManager.Inst.Guage.timeBarSpr.gameObject.SetActive(false);
        csGameManager.Inst.PreBlock = 1;
        csGameManager.Inst.followCam.Set(1.25f, false);
        csGameManager.Inst.followCam.camTf.parent = csGameManager.Inst.unitSc.transform;
        csGameManager.Inst.followCam.camTf.localPosition = new Vector3(-3.5f, 3.66f, -4.03f);
        csGameManager.Inst.followCam.camTf.parent = null;

        leftHandLbl.text = Linguist.Inst.GetString(StringUID.HOLD_TO_BACK);
        rightHandLbl.text = Linguist.Inst.GetString(StringUID.RELEASE_TO_BACK);
        currentModeLbl.text = (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "Now : " : "현재 : ";
        currentModeLbl.text += Linguist.Inst.GetString(StringUID.MODE_STEP_BACK);

        xBlockList[0] = 0f;

        // Eight blocks run backward from the origin at x = 0, -G, ..., -7G (G = GridSize), leaving
        // room to walk back.
        for (int i = 0; i < 8; i++)
        {
            Transform block = csObjectPool.Inst.GetBlock();
            block.position = new Vector3(xBlockList[0] - csGameManager.Inst.GridSize * i, 0f, 0f);
            block.gameObject.SetActive(true);
            csGameManager.Inst.BlockList.Add(block.gameObject);
        }
    }

    public void CreateBlock()
    {
        // The gap is random between 0.6 and 1.5 units ahead of the current block. The last block
        // in BlockList is moved to become the target instead of taking a new one from the pool.
        structVec.x = Random.Range(xBlockList[0] + 0.6f, xBlockList[0] + 1.5f);
        csGameManager.Inst.BlockList[csGameManager.Inst.BlockList.size - 1].transform.position = structVec;

        xBlockList[1] = structVec.x;

        float ranVal = Random.Range(0f, 1f);

        if (ranVal < csData.gemChance)
        {
            csGameManager.Inst.LocInfoList.Add(1);

            Transform gem = csObjectPool.Inst.GetGem();
            gem.position = structVec;
            GameObject gemGo = gem.gameObject;
            gemGo.SetActive(true);
            csGameManager.Inst.GemList.Add(gemGo);
        }
        else csGameManager.Inst.LocInfoList.Add(0);

        // Int Range(0, 2) gives 0 or 1, so Height's sign flips with even odds.
        ranVal = Random.Range(0, 2);

        if (ranVal == 0) csGameManager.Inst.Height *= -1;
    }

    public void ModeInput()
    {
        // On the press frame only the animation changes; movement begins on the next frame because
        // the held branch is an else-if.
        if (Input.GetMouseButtonDown(0))
        {
            isClicked = true;
            csGameManager.Inst.unitSc.SetAnimator("BACK");

        }
        else if (Input.GetMouseButton(0))
        {
            // Walking back stops six grid steps behind the current block, which caps distance at 6
            // * GridSize.
            if (csGameManager.Inst.unitSc.CatTf.position.x <= (xBlockList[0] - csGameManager.Inst.GridSize * 6f))
            {
                return;
            }
            csGameManager.Inst.unitSc.CatTf.Translate(Vector3.left * Time.deltaTime * backstepSpd);
            csGameManager.Inst.followCam.camTf.Translate(Vector3.left * Time.deltaTime * backstepSpd);
        }
        else if (Input.GetMouseButtonUp(0) && isClicked)
        {
            isClicked = false;
            csGameManager.Inst.followCam.camTf.parent = csGameManager.Inst.unitSc.transform;
            // distance is how far behind the current block the character stood on release, and
            // Judge compares it with the gap. The camera tween lasts distance * 0.5 s, for example
            // 0.6 s for 1.2 units.
            distance = xBlockList[0] - csGameManager.Inst.unitSc.CatTf.position.x;
            LeanTween.moveLocal(csGameManager.Inst.followCam.camTf.gameObject, new Vector3(-3.5f, 3.66f, -4.03f), distance * 0.5f);
            csGameManager.Inst.unitSc.SetAnimator("RUN");
            StartCoroutine("Release");
            // Input polling pauses here and is restarted by StepBackArrange, so no presses are
            // read during the run.
            csGameManager.Inst.StopCoroutine("InputManager");
        }
    }
    IEnumerator Release()
    {
        while (true)
        {
            csGameManager.Inst.unitSc.CatTf.Translate(Vector3.right * Time.deltaTime * runSpeed);
            // Once back at the current block, the walked-back distance is passed to ApproachRun.
            if (csGameManager.Inst.unitSc.CatTf.position.x >= xBlockList[0])
            {
                csGameManager.Inst.unitSc.ApproachRun(distance);
                csGameManager.Inst.sfxSc.PlaySound(9, false, 1f);
                break;
            }
            yield return null;
        }
    }

    public void Judge()
    {
        // Example: current block at 0 and target at 1.0. A distance of 0.95 is within 0.1 and
        // scores 3. A distance of 1.15 is within 0.2 but not 0.1 and scores 1. A distance of 1.25
        // misses by more than 0.2 and ends the run.
        float targetDistance = xBlockList[1] - xBlockList[0];
        if (distance > targetDistance + 0.2f || distance < targetDistance - 0.2f)
        {
            csGameManager.Inst.unitSc.Falling();
            csGameManager.Inst.sfxSc.PlaySound(7, false, 1f);
            csGameManager.Inst.Death();
            Debug.Log("fail");
            return;
        }
        else
        {
            if (distance > targetDistance + 0.1f || distance < targetDistance - 0.1f)
            {
                csGameManager.Inst.Record++;
                csGameManager.Inst.HUDUpdate(csGameManager.Inst.BlockList[csGameManager.Inst.BlockList.size - 1].transform.position, 1);
            }
            else
            {
                csGameManager.Inst.Record += 3;
                csGameManager.Inst.HUDUpdate(csGameManager.Inst.BlockList[csGameManager.Inst.BlockList.size - 1].transform.position, 3);
            }
            csGameManager.Inst.AddGem();
            // Only after a success does the character run onto the target block's x.
            csGameManager.Inst.unitSc.RunOnMark(xBlockList[1]);
        }
    }

    public IEnumerator StepBackArrange()
    {
        csGameManager.Inst.followCam.camTf.parent = null;

        // The origin has to move before CreateBlock, because the next gap is drawn relative to
        // xBlockList[0].
        xBlockList[0] = xBlockList[1];
        CreateBlock();
        csGameManager.Inst.StartCoroutine("InputManager");

        Transform tf = csGameManager.Inst.BlockList[0].transform;
        tf.position = new Vector3(xBlockList[0], 0f, 0f);

        // Blocks 1 to size-2 (1 to 6 with eight blocks) are placed behind the new origin, 2 units
        // low, and rise into place one every 0.1 s. The last block is skipped because CreateBlock
        // just made it the target.
        for (int i = 1; i < csGameManager.Inst.BlockList.size - 1; i++)
        {
            tf = csGameManager.Inst.BlockList[i].transform;
            tf.position = new Vector3(xBlockList[0] - csGameManager.Inst.GridSize * i, -2f, 0f);
            LeanTween.moveY(csGameManager.Inst.BlockList[i], 0f, 0.2f);
            yield return new WaitForSeconds(0.1f);
        }
    }

    public void GameOver()
    {
        // A new best is saved, newGo is shown and the score is submitted; otherwise the stored
        // best is only displayed.
        int bestRecord = csData.Inst.GetInt(csWords.STEPBACK_RECORD);

        if (csGameManager.Inst.Record > bestRecord)
        {
            bestRecord = csGameManager.Inst.Record;
            csGameManager.Inst.newGo.SetActive(true);
            csData.Inst.Set(csWords.STEPBACK_RECORD, bestRecord);
            csGooglePlay.Inst.SubmitScore(bestRecord);
        }

        csGameManager.Inst.curLbl.text = csGameManager.Inst.Record.ToString();
        csGameManager.Inst.bestLbl.text = bestRecord.ToString();
    }
}
