/*
 * Builds and judges the zigzag mode, where the cat follows a path of blocks that turns between +x
 * and +z. Preset must run first: it empties the game manager's HeightList, sets Height to 1,
 * places the starting block at the origin and fills the hint labels. Each CreateBlock call then
 * lays one block a grid step past the last one, records its direction in HeightList and then flips
 * Height about half the time. ModeInput turns each new touch into a Turn, which checks the tapped
 * side against HeightList[0] and calls Success or Death. GameOver compares the run with the saved
 * best.
 */
using UnityEngine;

public class csModeZigzag : MonoBehaviour
{
    /// <summary>
    /// The position of the last block laid; with a GridSize of 1 and Height 1, the first
    /// CreateBlock call moves it from (0,0,0) to (1,0,0).
    /// </summary>
    private Vector3 structVec = Vector3.zero;

    public void Preset()
    {
        GameObject labelGo = GameObject.Find("LeftHandTutorLabel");
        UILabel leftHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("RightHandTutorLabel");
        UILabel rightHandLbl = labelGo.GetComponent<UILabel>();
        labelGo = GameObject.Find("CurrentModeLbl");
        UILabel currentModeLbl = labelGo.GetComponent<UILabel>();

        csGameManager.Inst.HeightList = new BetterList<int>();

        csGameManager.Inst.PreBlock = 10;
        // Height here is a direction: +1 lays the next block along x, -1 along z.
        csGameManager.Inst.Height = 1;
        csGameManager.Inst.unitSc.SetAnimator("RUN");
        csGameManager.Inst.followCam.SetMemory();
        csGameManager.Inst.followCam.Set(1.75f, true);

        // The block the cat stands on at the start.
        Transform tf = csObjectPool.Inst.GetBlock();
        tf.position = Vector3.zero;
        tf.gameObject.SetActive(true);

        leftHandLbl.text = Linguist.Inst.GetString(StringUID.LEFTWARD);
        rightHandLbl.text = Linguist.Inst.GetString(StringUID.RIGHTWARD);
        currentModeLbl.text = (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "Now : " : "현재 : ";
        currentModeLbl.text += Linguist.Inst.GetString(StringUID.MODE_ZIGZAG);
    }

    public void CreateBlock()
    {
        Transform obj = csObjectPool.Inst.GetBlock();

        // Each block lies one grid step from the last, in the direction recorded for it.
        if (csGameManager.Inst.Height == 1) structVec.x += csGameManager.Inst.GridSize;
        else structVec.z += csGameManager.Inst.GridSize;
        // This records the direction this block was laid in, before the random flip below, so
        // HeightList[i] tells which way block i lies from the block before it.
        csGameManager.Inst.HeightList.Add(csGameManager.Inst.Height);

        obj.position = structVec;
        GameObject go = obj.gameObject;
        go.SetActive(true);

        csGameManager.Inst.Row++;

        float rnd = Random.Range(0f, 1f);

        // LocInfoList gets exactly one entry per block, 1 with a gem and 0 without, so it stays in
        // step with HeightList.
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

        // With int bounds, Random.Range(0, 2) gives 0 or 1, so the direction flips for the next
        // block about half the time.
        rnd = Random.Range(0, 2);

        if (rnd == 0) csGameManager.Inst.Height *= -1;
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
                    // A viewport x below 0.5 is the left half of the screen.
                    if (Camera.main.ScreenToViewportPoint(touch.position).x < 0.5f)
                    {
                        Turn(0, -1);
                    }
                    else
                    {
                        Turn(90, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The right half turns to +x (90 degrees), the left half to +z (0 degrees); the turn is right
    /// when it matches the direction of the next block.
    /// </summary>
    private void Turn(float angle, int direction)
    {
        csGameManager.Inst.unitSc.Rotate(angle);

        // nextVec moves whether or not the turn is right, so on a wrong turn Fall runs the cat to
        // that off-path point.
        if (direction == 1) csGameManager.Inst.nextVec.x += csGameManager.Inst.GridSize;
        else csGameManager.Inst.nextVec.z += csGameManager.Inst.GridSize;

        if (csGameManager.Inst.HeightList[0] == direction)
        {
            csGameManager.Inst.unitSc.Run();
            csGameManager.Inst.sfxSc.PlaySound(5, false, 1f);
            csGameManager.Inst.Success();
        }
        else
        {
            csGameManager.Inst.unitSc.Fall();
            csGameManager.Inst.sfxSc.PlaySound(7, false, 1f);
            csGameManager.Inst.Death();
        }
    }

    public void GameOver()
    {
        int bestRecord = csData.Inst.GetInt(csWords.ZIGZAG_RECORD);

        // Only a strictly higher score shows NEW, is saved and is submitted; a tie changes
        // nothing.
        if (csGameManager.Inst.Record > bestRecord)
        {
            bestRecord = csGameManager.Inst.Record;
            csGameManager.Inst.newGo.SetActive(true);
            csData.Inst.Set(csWords.ZIGZAG_RECORD, bestRecord);
            csGooglePlay.Inst.SubmitScore(bestRecord);
        }

        csGameManager.Inst.curLbl.text = csGameManager.Inst.Record.ToString();
        csGameManager.Inst.bestLbl.text = bestRecord.ToString();
    }
}
