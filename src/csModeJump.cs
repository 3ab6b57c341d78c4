/*
 * Jump mode: the blocks form a staircase where each next block is either level with the previous
 * one or one step higher. The player taps the left half of the screen to jump and the right half
 * to run. CreateBlock places a pooled block at (Row, Height) in grid units and records its height
 * in HeightList; Left and Right compare the first two recorded heights to decide between success
 * and death. GameOver keeps the best score in csData and submits new bests.
 */
using UnityEngine;

public class csModeJump : MonoBehaviour
{
    private Vector3 structVec = Vector3.zero;

    public void Preset()
    {
        GameObject labelGo = GameObject.Find("LeftHandTutorLabel");
        UILabel leftHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("RightHandTutorLabel");
        UILabel rightHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("CurrentModeLbl");
        UILabel currentModeLbl = labelGo.GetComponent<UILabel>();

        // Each preset starts a new height list; BlockList is not reset here.
        csGameManager.Inst.HeightList = new BetterList<int>();

        csGameManager.Inst.PreBlock = 5;
        csGameManager.Inst.unitSc.SetAnimator("RUN");
        csGameManager.Inst.followCam.Set(1.25f, true);

        leftHandLbl.text = Linguist.Inst.GetString(StringUID.JUMP);
        rightHandLbl.text = Linguist.Inst.GetString(StringUID.RUN);
        currentModeLbl.text = (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "Now : " : "현재 : ";
        currentModeLbl.text += Linguist.Inst.GetString(StringUID.MODE_JUMP);
    }

    public void CreateBlock()
    {
        Transform obj = csObjectPool.Inst.GetBlock();

        // The height is recorded before Height may be raised, so each entry matches the block just
        // placed.
        csGameManager.Inst.HeightList.Add(csGameManager.Inst.Height);

        structVec = Vector3.zero;

        structVec.x = csGameManager.Inst.Row * csGameManager.Inst.GridSize;
        structVec.y = csGameManager.Inst.Height * csGameManager.Inst.GridSize;

        obj.position = structVec;

        GameObject go = obj.gameObject;

        go.SetActive(true);

        csGameManager.Inst.Row++;

        // Int Range(0, 2) gives 0 or 1, so the following block is one step higher with even odds;
        // Height never decreases in this mode.
        float rnd = Random.Range(0, 2);

        if (rnd == 0) csGameManager.Inst.Height++;

        rnd = Random.Range(0f, 1f);

        // The gem is placed at the next block's position, using the Row that was already advanced
        // and the Height that may have been raised. Example: a block at Row 4, Height 2, followed
        // by a raise, puts the gem at (5G, 3G).
        if (rnd < csData.gemChance)
        {
            csGameManager.Inst.LocInfoList.Add(1);

            structVec.x = csGameManager.Inst.Row * csGameManager.Inst.GridSize;
            structVec.y = csGameManager.Inst.Height * csGameManager.Inst.GridSize;

            obj = csObjectPool.Inst.GetGem();
            obj.position = structVec;
            go = obj.gameObject;
            go.SetActive(true);
            csGameManager.Inst.GemList.Add(go);
        }
        else csGameManager.Inst.LocInfoList.Add(0);
    }

    public void ModeInput()
    {
        // Each touch that began this frame counts as its own tap, so two fingers landing together
        // make two moves.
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

    private void Left()
    {
        // A jump succeeds only when the first two recorded heights differ, meaning the step goes
        // up; on level ground the character hangs and the run ends.
        if (csGameManager.Inst.HeightList[0] != csGameManager.Inst.HeightList[1])
        {
            csGameManager.Inst.unitSc.Jump(csGameManager.Inst.GetNextRow(), csGameManager.Inst.HeightList[1] * csGameManager.Inst.GridSize);
            csGameManager.Inst.sfxSc.PlaySound(5, false, 1f);
            csGameManager.Inst.Success();
        }
        else
        {
            csGameManager.Inst.unitSc.Hang(csGameManager.Inst.GetNextRow(), csGameManager.Inst.HeightList[1] * csGameManager.Inst.GridSize);
            csGameManager.Inst.sfxSc.PlaySound(7, false, 1f);
            csGameManager.Inst.Death();
        }
    }

    private void Right()
    {
        // Running succeeds only when the first two heights are equal; running into a raised step
        // ends the run.
        if (csGameManager.Inst.HeightList[0] == csGameManager.Inst.HeightList[1])
        {
            csGameManager.Inst.unitSc.Run(csGameManager.Inst.GetNextRow());
            csGameManager.Inst.sfxSc.PlaySound(6, false, 1f);
            csGameManager.Inst.Success();
        }
        else
        {
            csGameManager.Inst.unitSc.Gick();
            csGameManager.Inst.sfxSc.PlaySound(4, false, 1f);
            csGameManager.Inst.Death();
        }
    }

    /// <summary>
    /// The best score for this mode is stored under RECORD.
    /// </summary>
    public void GameOver()
    {
        int bestRecord = csData.Inst.GetInt(csWords.RECORD);

        if (csGameManager.Inst.Record > bestRecord)
        {
            bestRecord = csGameManager.Inst.Record;
            csGameManager.Inst.newGo.SetActive(true);
            csData.Inst.Set(csWords.RECORD, bestRecord);
            csGooglePlay.Inst.SubmitScore(bestRecord);
        }

        csGameManager.Inst.curLbl.text = csGameManager.Inst.Record.ToString();
        csGameManager.Inst.bestLbl.text = bestRecord.ToString();
    }
}
