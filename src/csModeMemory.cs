/*
 * Memory mode: each step of the path turns right (+x) or left (+z), and the player taps the right
 * or left half of the screen to follow it. The blocks come from a ring of 99 instances that stay
 * hidden. Stepping onto a memory marker reveals them all so the coming turns can be memorised, and
 * they hide again on the next step. CreateBlock chooses each turn and places the markers,
 * recording turns in the manager's HeightList and marker flags in memoryList. Right and Left check
 * the front turn entry, and Success consumes the front flag.
 */
using UnityEngine;

public class csModeMemory : MonoBehaviour
{
    private int memoryThreshold;
    /// <summary>
    /// Row value at which each section places its memory marker. Row restarts at 1 and is then
    /// incremented past the marker, so a threshold t leaves t - 2 blocks before the marker, or t -
    /// 1 in the first section.
    /// </summary>
    private readonly int[] memoryThresholds = new int[16] { 4, 5, 5, 6, 6, 7, 7, 7, 8, 8, 8, 8, 9, 9, 9, 9 };
    /// <summary>
    /// consecutiveLeft and consecutiveRight always sum to 6. Both start at 3, and a turn is forced
    /// when either reaches 7, so the path drifts at most four net steps one way since the last
    /// reset.
    /// </summary>
    private int consecutiveLeft;
    private int consecutiveRight;
    private int section;

    private int blockID;

    private BetterList<bool> memoryList;

    private Vector3 structVec = Vector3.zero;

    public void Preset()
    {
        // 16 * -1 + 9 = -7. It rises by one per marker, so after the 16 table sections it reaches
        // 9, and later sections use 10, 11 and so on, capped at 99.
        memoryThreshold = memoryThresholds.Length * -1 + 9;

        GameObject labelGo = GameObject.Find("LeftHandTutorLabel");
        UILabel leftHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("RightHandTutorLabel");
        UILabel rightHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("CurrentModeLbl");
        UILabel currentModeLbl = labelGo.GetComponent<UILabel>();

        memoryList = new BetterList<bool>();
        csGameManager.Inst.BlockList = new BetterList<GameObject>();
        csGameManager.Inst.HeightList = new BetterList<int>();

        csGameManager.Inst.PreBlock = 77;
        csGameManager.Inst.unitSc.SetAnimator("RUN");
        csGameManager.Inst.followCam.SetMemory();
        csGameManager.Inst.followCam.Set(1.75f, true);

        Transform tf = csObjectPool.Inst.GetMemory();
        tf.position = Vector3.zero;

        consecutiveLeft = 3;
        consecutiveRight = 3;

        // Height acts as the preferred turn: 1 steps along +x and -1 steps along +z.
        csGameManager.Inst.Height = 1;
        csGameManager.Inst.Row = 1;

        leftHandLbl.text = Linguist.Inst.GetString(StringUID.LEFTWARD);
        rightHandLbl.text = Linguist.Inst.GetString(StringUID.RIGHTWARD);
        currentModeLbl.text = (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "Now : " : "현재 : ";
        currentModeLbl.text += Linguist.Inst.GetString(StringUID.MEMORY);

        // Its own 99 blocks let Success and GameOver show or hide every path block together; all
        // start hidden.
        for (int i = 0; i < 99; i++)
        {
            GameObject block = GameObject.Instantiate(csObjectPool.Inst.blockPool.pooledObject) as GameObject;
            csGameManager.Inst.BlockList.Add(block);
        }

        for (int i = 0; i < csGameManager.Inst.BlockList.size; i++)
        {
            csGameManager.Inst.BlockList[i].SetActive(false);
        }
    }
    public Transform GetBlock(int id)
    {
        return csGameManager.Inst.BlockList[id].transform;
    }
    public void CreateBlock()
    {
        bool isMemory = false;
        Transform obj = null;

        // Example: section 0 has threshold 4. Row starts at 1, so blocks go at Row 1, 2 and 3 and
        // the marker at 4. Row then resets to 1 and is incremented to 2, so section 1 (threshold
        // 5) gets blocks at 2, 3 and 4 and its marker at 5.
        int row = (section >= memoryThresholds.Length) ? memoryThreshold : memoryThresholds[section];
        row = (row > 99) ? 99 : row;

        if (csGameManager.Inst.Row == row)
        {
            obj = csObjectPool.Inst.GetMemory();
            consecutiveLeft = 3;
            consecutiveRight = 3;
            memoryThreshold++;

            csGameManager.Inst.Row = 1;
            section++;
            isMemory = true;
        }
        else
        {
            // Ordinary blocks use the 99-block ring in order, and blockID wraps to 0, so the
            // oldest block is moved forward.
            obj = GetBlock(blockID);
            blockID++;
            if (blockID >= csGameManager.Inst.BlockList.size) blockID = 0;
        }

        // Height 1 prefers +x and -1 prefers +z, but a counter at 7 forces the other direction.
        // The HeightList entry records the direction actually taken: 1 for +x, -1 for +z.
        if (csGameManager.Inst.Height == 1)
        {
            if (consecutiveRight == 7)
            {
                structVec.z += csGameManager.Inst.GridSize;
                consecutiveRight--;
                consecutiveLeft++;
                csGameManager.Inst.HeightList.Add(-1);
            }
            else
            {
                structVec.x += csGameManager.Inst.GridSize;
                consecutiveRight++;
                consecutiveLeft--;
                csGameManager.Inst.HeightList.Add(1);
            }
        }
        else
        {
            if (consecutiveLeft == 7)
            {
                structVec.x += csGameManager.Inst.GridSize;
                consecutiveRight++;
                consecutiveLeft--;
                csGameManager.Inst.HeightList.Add(1);
            }
            else
            {
                structVec.z += csGameManager.Inst.GridSize;
                consecutiveRight--;
                consecutiveLeft++;
                csGameManager.Inst.HeightList.Add(-1);
            }
        }
        structVec.y = 0f;
        obj.position = structVec;

        GameObject go = obj.gameObject;
        go.SetActive(true);

        csGameManager.Inst.Row++;

        float rnd = Random.Range(0f, 1f);

        if (rnd < csData.gemChance)
        {
            csGameManager.Inst.LocInfoList.Add(1);
            obj = csObjectPool.Inst.GetGem();
            obj.position = structVec;
            go = obj.gameObject;
            go.SetActive(true);
            csGameManager.Inst.GemList.Add(go);
        }
        else csGameManager.Inst.LocInfoList.Add(0);

        // The preferred direction for the next piece flips with even odds, since int Range(0, 2)
        // returns 0 or 1.
        rnd = Random.Range(0, 2);

        if (rnd == 0) csGameManager.Inst.Height *= -1;

        // One flag is added per created piece in creation order, matching HeightList's one entry
        // per piece.
        memoryList.Add(isMemory);
    }

    public void ModeInput()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    if (Camera.main.ScreenToViewportPoint(touch.position).x < 0.5f)
                    {
                        Left();
                    }
                    else
                    {
                        Right();
                    }
                }
            }
        }
    }
    private void Right()
    {
        // Rotates the character and moves nextVec one grid step along +x before checking whether
        // the move is correct.
        csGameManager.Inst.unitSc.Rotate(90);

        //next vector
        csGameManager.Inst.nextVec.x += csGameManager.Inst.GridSize;

        // Correct only when the front HeightList entry is 1, meaning a +x piece.
        if (csGameManager.Inst.HeightList[0] == 1)
        {
            csGameManager.Inst.unitSc.Run();
            csGameManager.Inst.sfxSc.PlaySound(5, false, 1f);
            Success();
        }
        else
        {
            csGameManager.Inst.unitSc.Fall();
            csGameManager.Inst.sfxSc.PlaySound(7, false, 1f);
            csGameManager.Inst.Death();
        }
    }

    private void Left()
    {
        csGameManager.Inst.unitSc.Rotate(0);

        //next vector
        csGameManager.Inst.nextVec.z += csGameManager.Inst.GridSize;

        // Mirror of Right: moves along +z and is correct only for a -1 entry.
        if (csGameManager.Inst.HeightList[0] == -1)
        {
            csGameManager.Inst.unitSc.Run();
            csGameManager.Inst.sfxSc.PlaySound(5, false, 1f);
            Success();
        }
        else
        {
            csGameManager.Inst.unitSc.Fall();
            csGameManager.Inst.sfxSc.PlaySound(7, false, 1f);
            csGameManager.Inst.Death();
        }
    }
    private void Success()
    {
        csGameManager.Inst.Success();

        // Reaching a piece created as a memory marker reveals every path block, and any other step
        // hides them, so the path is visible only while standing on a marker.
        if (memoryList[0])
        {
            for (int i = 0; i < csGameManager.Inst.BlockList.size; i++)
            {
                csGameManager.Inst.BlockList[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < csGameManager.Inst.BlockList.size; i++)
            {
                if (csGameManager.Inst.BlockList[i].activeSelf)
                    csGameManager.Inst.BlockList[i].SetActive(false);
            }
        }

        // Drops the front flag so the next step checks the following piece.
        memoryList.Remove(memoryList[0]);
    }

    public void GameOver()
    {
        // Every block is revealed at game over so the whole path can be seen.
        for (int i = 0; i < csGameManager.Inst.BlockList.size; i++)
        {
            csGameManager.Inst.BlockList[i].SetActive(true);
        }

        // The best score for this mode is stored under MEMORY_RECORD.
        int bestRecord = csData.Inst.GetInt(csWords.MEMORY_RECORD);

        if (csGameManager.Inst.Record > bestRecord)
        {
            bestRecord = csGameManager.Inst.Record;
            csGameManager.Inst.newGo.SetActive(true);
            csData.Inst.Set(csWords.MEMORY_RECORD, bestRecord);
            csGooglePlay.Inst.SubmitScore(bestRecord);
        }

        csGameManager.Inst.curLbl.text = csGameManager.Inst.Record.ToString();
        csGameManager.Inst.bestLbl.text = bestRecord.ToString();
    }
}
