/*
 * Runs one scene of a cat game. Awake spawns the saved cat and reads the saved mode. Start has the
 * matching mode object preset and pre-build blocks, then waits while gState is READY until
 * TapToStart moves it to IDLE. From then on a coroutine polls the mode's input every frame, and in
 * three of the four modes the gauge drains time; Success rewards each cleared block, while Death
 * or an empty gauge ends the run through GameOver. Update turns Escape or the back button into
 * panel moves depending on uiState, and chosen mode, cat and gems are stored through csData and
 * applied by reloading the active scene.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Awake assigns the static inst, so Inst returns the most recently awakened instance;
/// csGaugeManager reaches the run through it to end the game.
/// </summary>
public class csGameManager : MonoBehaviour
{
    #region enums

    /// <summary>
    /// READY keeps Start waiting after the first blocks are built; TapToStart switches to IDLE,
    /// which releases input handling and the gauge.
    /// </summary>
    public enum GAME_STATE
    {
        READY,
        IDLE,
        OVER
    }

    /// <summary>
    /// Stored as an int under csWords.MODE and cast back in Awake, so the order must stay in line
    /// with the numbers 0 to 3 that ModeBtn writes into label names.
    /// </summary>
    public enum MODE
    {
        JUMP,
        ZIGZAG,
        STEP_BACK,
        MEMORY
    }

    /// <summary>
    /// Update reacts to back input per state; PLAY and NOTHING fall to its default case, so back
    /// input does nothing during a run or while a summon animates.
    /// </summary>
    public enum UI_STATE
    {
        WAIT,
        QUIT,
        SETTING,
        SHOP,
        PLAY,
        END,
        SUMMON,
        NOTHING,
        MODE,
    }

    #endregion

    #region variables

    /// <summary>
    /// gState must start as READY for Start to pause until the tap; any other value lets input and
    /// the gauge begin at once.
    /// </summary>
    [Header("SET_INFO")]
    public GAME_STATE gState;
    public UI_STATE uiState;
    public MODE mode;

    [Header("SET_OBJECT")]
    public Transform charaHolder;
    public GameObject leftAnchorGo;
    public GameObject rightAnchorGo;

    /// <summary>
    /// Panels are shown and hidden by sliding them with LeanTween to offsets such as 2000 or 4000
    /// and back to 0.
    /// </summary>
    public GameObject centerGo;
    public GameObject selectGo;
    public GameObject endingGo;
    public GameObject newGo;
    public GameObject summonGo;
    public GameObject reviewGo;
    public GameObject warnGo;

    /// <summary>
    /// Shows the run's score through the Record setter and is cleared when the end screen slides
    /// in.
    /// </summary>
    public UILabel recordlbl;
    public UILabel gemLbl;
    public UILabel curLbl;
    public UILabel bestLbl;
    public UILabel prizeToGoLbl;
    public UILabel awardLbl;
    public UILabel payLbl;
    /// <summary>
    /// Three labels that ModeBtn fills with the modes other than the current one; each label's name
    /// holds the mode number ModeSelect parses.
    /// </summary>
    public UILabel[] modeLbls;
    public csModeJump modeJump;
    public csModeMemory modeMemory;
    public csModeZigzag modeZigzag;
    public csModeBackStep modeStepBack;

    public SmoothFollow followCam;

    /// <summary>
    /// Not created in this class; it must be assigned through HeightList before Success runs,
    /// because Success reads its first entry.
    /// </summary>
    BetterList<int> heightList;
    /// <summary>
    /// PreBlock sets how many blocks Start builds before play; row and preBlock together give
    /// GetNextRow its result.
    /// </summary>
    int row;
    int height;
    int preBlock;
    BetterList<GameObject> blockList;

    /// <summary>
    /// Anti-cheat wrapped values: lastID is the cat index used in resource paths and the picker,
    /// record is the score, casheSummon the cat last drawn by SummonBar.
    /// </summary>
    ObscuredInt lastID;
    ObscuredInt record;
    ObscuredInt casheSummon;
    /// <summary>
    /// The setter refreshes recordlbl, so the Record++ in Success also updates the shown score.
    /// </summary>
    public int Record
    {
        get { return record; }
        set {
            record = value;
            recordlbl.text = record.ToString();
        }
    }
    public int Row
    {
        get { return row; }
        set { row = value; }
    }
    public int Height
    {
        get { return height; }
        set { height = value; }
    }
    public int PreBlock
    {
        get { return preBlock; }
        set { preBlock = value; }
    }
    public float GridSize
    {
        get { return gridSize; }
    }

    private csGaugeManager guageSc;
    public csGaugeManager Guage
    {
        get { return guageSc; }
    }

    /// <summary>
    /// Queue kept alongside the upcoming blocks: AddGem removes its head on every success, and a
    /// head of 1 also takes the head of gemList, so both lists must be filled in the same order.
    /// </summary>
    BetterList<int> locInfoList = new BetterList<int>();
    public BetterList<int> HeightList{ get { return heightList; } set { heightList = value; } }
    public BetterList<int> LocInfoList { get { return locInfoList; }  set { locInfoList = value; } }
    BetterList<GameObject> gemList = new BetterList<GameObject>(); 
    public BetterList<GameObject> GemList { get { return gemList; } set { gemList = value; } }
    public BetterList<GameObject> BlockList{ get { return blockList; } set { blockList = value; } }

    [HideInInspector]
    public Vector3 nextVec = Vector3.zero;
    [HideInInspector]
    public csUnit unitSc;
    [HideInInspector]
    public csSoundManager sfxSc;

    /// <summary>
    /// Set by BackBtn so an on-screen button acts like Escape in Update; the cases that handle it
    /// clear it or reload the scene.
    /// </summary>
    bool quit;

    #endregion

    #region easing propertys

    /// <summary>
    /// Spring easing shared by every panel tween in this class.
    /// </summary>
    readonly LeanTweenType uiType = LeanTweenType.easeSpring;
    const float gridSize = 0.3f;
    const float easeTime = 0.5f;
    /// <summary>
    /// Seconds returned to the gauge per success; CurTime caps the total at the gauge maximum.
    /// </summary>
    const float addTime = 0.2f;
    /// <summary>
    /// Method names passed to StartCoroutine and SendMessage; Tick and Gem must keep matching
    /// csGaugeManager.Tick and csGem.Gem.
    /// </summary>
    const string tickStr = "Tick";
    const string gemStr = "Gem";
    const string setLabelStr = "SetLabel";

    #endregion
    
    #region getset

    static csGameManager inst;
    public static csGameManager Inst { get { return inst; } }

    #endregion

    #region update methods

    /// <summary>
    /// Loads the prefab at Cats/cat plus the saved id, so an id of 2 loads Cats/cat2, and points
    /// the follow camera at it. The sound and gauge components must sit on this same GameObject.
    /// </summary>
    private void Awake()
    {
        inst = this;
        sfxSc = GetComponent<csSoundManager>();
        guageSc = GetComponent<csGaugeManager>();
        lastID = csData.Inst.GetInt(csWords.LAST_CHAR);
        GameObject go = Instantiate(Resources.Load("Cats/cat" + lastID)) as GameObject;
        unitSc = go.GetComponent<csUnit>();
        followCam.target = unitSc.transform;

        // The saved int becomes the mode that every dispatch switch in this class uses.
        mode = (MODE)csData.Inst.GetInt(csWords.MODE);
        DisplayChara();
    }

	/// <summary>
	/// A coroutine so it can yield frame by frame until TapToStart leaves READY; Preset runs before
	/// the block loop because CreateBlock dispatches to the same mode object.
	/// </summary>
	private IEnumerator Start()
    {
        PayInfo();
        GemUpdate();
        if (mode == MODE.ZIGZAG)
        {
            modeZigzag.Preset();
        }
        else if (mode == MODE.JUMP)
        {
            modeJump.Preset();
        }
        else if (mode == MODE.STEP_BACK)
        {
            modeStepBack.Preset();
        }
        else if (mode == MODE.MEMORY)
        {
            modeMemory.Preset();
        }
        for (int i = 0; i < PreBlock; i++)
        {
            CreateBlock();
        }
        while(gState == GAME_STATE.READY) yield return null;

        // STEP_BACK never starts the gauge, so in that mode a run ends only through Death.
        if (mode == MODE.JUMP || mode == MODE.ZIGZAG || mode == MODE.MEMORY)
        {
            // Started by name so GameOver can stop it with the matching StopCoroutine string.
            guageSc.StartCoroutine("GuageUpdate");
        }
        // Started by name so Death can stop only this loop while other coroutines keep running.
        StartCoroutine("InputManager");

        // An object tagged Tail must exist by the time play starts; the trail prefab for the same
        // cat id is attached to it at its local origin.
        GameObject go = GameObject.FindGameObjectWithTag("Tail");
        GameObject trailGo = Instantiate(Resources.Load("trail" + lastID)) as GameObject;
        trailGo.transform.parent = go.transform;
        trailGo.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Once billing is initialized, appends the localized price of the first consumable product
    /// after a line break; otherwise the label keeps only the buy text and the break.
    /// </summary>
    void PayInfo()
    {
        if (csPay.Inst.isInited)
        {
            payLbl.text = Linguist.Inst.GetString(StringUID.BUY) + "\r\n"+ AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(csPay.Inst.consumableProductID[0]).LocalizedPrice;
        }
        else
        {
            payLbl.text = Linguist.Inst.GetString(StringUID.BUY) + "\r\n";
        }
    }

    /// <summary>
    /// Lines up the picker entries 100 units apart and scrolls to the saved cat. Entries named "
    /// (0)", " (1)" and so on under charaHolder are found and renamed to their index, with their
    /// count taken from CharaBoxScrollView. With 5 entries and lastID 2 they sit at x = 0, 100,
    /// 200, 300, 400, the clip region is 400 wide, the clip offset is 200 and the holder moves to x
    /// = -200.
    /// </summary>
    void DisplayChara()
    {
        float size = 100;
        float pos = 0;
        GameObject charaBoxGo = GameObject.Find("CharaBoxScrollView");
        int scrollViewChild = charaBoxGo.transform.childCount;
        Transform[] tfs = new Transform[scrollViewChild];
        for (int i = 0; i < tfs.Length; i++)
        {
            Transform tf = charaHolder.FindChild(" (" + i + ")");
            if (tf) tfs[i] = tf;            
        }
        for (int i = 0; i < scrollViewChild; i++)
        {
            Transform tfl = tfs[i];
            tfl.localPosition = new Vector3(pos, 0, 0);
            tfl.name = i.ToString();
            pos += size;
        }
        UIPanel uiPanel = charaHolder.GetComponent<UIPanel>();
        // The width spans from the first entry to the last, hence count minus one.
        uiPanel.baseClipRegion = new Vector4(0, 0, (scrollViewChild - 1) * size, size);
        // Offset and position both move by lastID steps so the clip window and content stay
        // aligned on the saved cat.
        uiPanel.clipOffset = new Vector2(lastID * size, 0);
        charaHolder.localPosition = new Vector3(lastID * -size, 0, -100);
    }

    /// <summary>
    /// Shows the in-memory gem count, which can be ahead of the stored value until GameOver or
    /// SummonBtn saves it.
    /// </summary>
    public void GemUpdate()
    {
        gemLbl.text = csData.Inst.Gem.ToString();
    }

    void CreateBlock()
    {
        switch (mode)
        {
            case MODE.JUMP:
                modeJump.CreateBlock();
                break;
            case MODE.ZIGZAG:
                modeZigzag.CreateBlock();
                break;
            case MODE.STEP_BACK:
                modeStepBack.CreateBlock();
                break;
            case MODE.MEMORY:
                modeMemory.CreateBlock();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Polls the active mode's input once per frame until Death stops it by name or GameOver stops
    /// all coroutines.
    /// </summary>
    IEnumerator InputManager()
    {
        while (true)
        {
            switch (mode)
            {
                case MODE.JUMP:
                    modeJump.ModeInput();
                    break;
                case MODE.ZIGZAG:
                    modeZigzag.ModeInput();
                    break;
                case MODE.STEP_BACK:
                    modeStepBack.ModeInput();
                    break;
                case MODE.MEMORY:
                    modeMemory.ModeInput();
                    break;
                default:
                    break;
            }
            yield return null;
        }
    }

    /// <summary>
    /// For each cleared block it flashes the gauge, adds 0.2 s, raises the score, builds one new
    /// block so the lookahead stays the same length, then drops the head of heightList and settles
    /// the gem. A gauge at 29.9 would reach 30.1, which CurTime clamps to 30.
    /// </summary>
    public void Success()
    {
        guageSc.StartCoroutine(tickStr);
        guageSc.CurTime += addTime;
        Record++;
        CreateBlock();
        // Remove works by value and takes the first equal entry, which is the head itself.
        heightList.Remove(heightList[0]);
        AddGem();
    }

    /// <summary>
    /// Takes a point half a unit above pos, maps it to viewport coordinates with the main camera
    /// and back into the UI camera's world space, so the pooled score label appears over that spot;
    /// z is zeroed to keep it on the UI plane.
    /// </summary>
    public void HUDUpdate(Vector3 pos, int score)
    {
        pos = Camera.main.WorldToViewportPoint(pos + Vector3.up * 0.5f);
        pos = UICamera.mainCamera.ViewportToWorldPoint(pos);
        pos.z = 0;
        Transform tf = csObjectPool.Inst.GetHUD();
        tf.position = pos;
        tf.gameObject.SetActive(true);
        tf.SendMessage(setLabelStr, score, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Input stops first so no move is read during the game over sequence; the main camera is
    /// detached from its parent before GameOver runs.
    /// </summary>
    public void Death()
    {
        StopCoroutine("InputManager");
        CamParentNull();
        GameOver();
        sfxSc.PlaySound(8);
    }

    /// <summary>
    /// When the head of locInfoList is 1, adds a gem, sends Gem to the head gem object and dequeues
    /// it; the head of locInfoList is dequeued either way. Both lists need entries whenever the
    /// head is 1.
    /// </summary>
    public void AddGem()
    {
        if (locInfoList[0] == 1)
        {
            sfxSc.PlaySound(9);
            // Changes only the in-memory count; the stored value is written in GameOver or
            // SummonBtn.
            csData.Inst.Gem++;
            gemList[0].SendMessage(gemStr, SendMessageOptions.DontRequireReceiver);
            gemList.Remove(gemList[0]);
        }
        locInfoList.Remove(locInfoList[0]);
    }

    private void CamParentNull()
    {
        GameObject go = GameObject.FindWithTag("MainCamera");
        Transform tf = go.transform;
        tf.parent = null;
    }
    #endregion

    #region button methods

    /// <summary>
    /// Called by the picker with an entry index and changes lastID only in memory, to be saved
    /// later by Go. Unlocked cats slide the select control to 0, locked ones move it off to -2000.
    /// </summary>
    public void SetID(int id)
    {
        sfxSc.PlaySound(0);
        lastID = id;
        if (csData.Inst.GetBool(csWords.IS_CHARA_UNLOCKED + lastID))
        {
            LeanTween.moveLocalX(selectGo, 0, 0.25f).setEase(uiType);
        }
        else
        {
            LeanTween.moveLocalX(selectGo, -2000, 0.25f).setEase(uiType);
        }
    }

    /// <summary>
    /// Buys for the currently browsed lastID; if billing is not initialized it only plays sound 10.
    /// </summary>
    public void BuyCat()
    {
        if (csPay.Inst.isInited)
        {
            sfxSc.PlaySound(0);
            csPay.Inst.BuyCash(lastID);
        }
        else
        {
            sfxSc.PlaySound(10);
        }
    }

    /// <summary>
    /// Reached from Death or an empty gauge. StopAllCoroutines ends Start and InputManager, but the
    /// gauge runs on its own component and is stopped separately. Gems are saved here. Until the
    /// player has rated, a roll below 0.2 (a 20% chance) shows the review panel instead of the
    /// prize panel.
    /// </summary>
    public void GameOver()
    {
        csGooglePlusButton.Inst.ShowBtn();
        StopAllCoroutines();
        guageSc.StopCoroutine("GuageUpdate");
        endingGo.SetActive(true);
        csData.Inst.Set(csWords.GEM, csData.Inst.Gem);
        followCam.Stop();
        switch (mode)
        {
            case MODE.JUMP:
                modeJump.GameOver();
                break;
            case MODE.ZIGZAG:
                modeZigzag.GameOver();
                break;
            case MODE.STEP_BACK:
                modeStepBack.GameOver();
                break;
            case MODE.MEMORY:
                modeMemory.GameOver();
                break;
            default:
                break;
        }
        if (csData.Inst.isReviewed)
        {
            PrizeActivate();
        }
        else
        {
            float randomValue = UnityEngine.Random.Range(0f, 1f);
            if (randomValue >= 0.2f)
            {
                PrizeActivate();
            }
            else
            {
                reviewGo.SetActive(true);
            }
        }
        // Invoke is not a coroutine, so the StopAllCoroutines above does not cancel it; the end
        // screen decision comes one second later.
        Invoke("GameOver2", 1);
    }

    /// <summary>
    /// Shows an interstitial at most once per 180 s of Time.time, tracked in csData.adTime, and in
    /// that branch does not slide in the end screen itself. With the last ad at 100 s, a game over
    /// at 250 s gives 150 and shows the end screen, while one at 300 s gives 200, shows the ad and
    /// sets adTime to 300. With ad popups removed or no network it goes straight to the end screen.
    /// </summary>
    private void GameOver2()
    {
        if (csData.Inst.GetBool(csWords.AD_POPUP_REMOVED) || Application.internetReachability == NetworkReachability.NotReachable)
        {
            ShowGameOverScreen();
        }
        else if(Time.time - csData.Inst.adTime > 180f)
        {
            csData.Inst.adTime = Time.time;
            csAdmobManager.ShowInterstitialAd();
        }
        else
        {
            ShowGameOverScreen();
        }
    }

    /// <summary>
    /// uiState becomes END only once the slide finishes, so back input during the slide falls to
    /// Update's default case.
    /// </summary>
    public void ShowGameOverScreen()
    {
        LeanTween.moveLocalY(endingGo, 0, easeTime).setEase(uiType).setOnComplete(SetEnd);
        recordlbl.text = string.Empty;
    }

    void SetEnd()
    {
        uiState = UI_STATE.END;
    }

    /// <summary>
    /// Stores RATE and sets isReviewed, so later game overs skip the review roll and go straight to
    /// the prize panel.
    /// </summary>
    public void RateBtn()
    {
        sfxSc.PlaySound(0);
        csData.Inst.Set(csWords.RATE, true);
        csData.Inst.isReviewed = true;
        Application.OpenURL("market://details?id=" + csInfo.Inst.PKGName);
    }

    /// <summary>
    /// Swaps the review panel for the summon panel. Once gems reach the price the label shows the
    /// gacha text; otherwise it shows progress such as 3/10, in English or in the other language's
    /// word order.
    /// </summary>
    public void PrizeActivate()
    {
        reviewGo.SetActive(false);
        summonGo.SetActive(true);
        if (csData.Inst.Gem >= csData.Inst.PrizePrice)
        {
            prizeToGoLbl.text = Linguist.Inst.GetString(StringUID.GACHA);
        }
        else
        {
            prizeToGoLbl.text = (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? csData.Inst.Gem.ToString() + "/" + csData.Inst.PrizePrice.ToString() + " to Gacha" : "뽑기까지 " + csData.Inst.Gem.ToString() + "/" + csData.Inst.PrizePrice.ToString();
        }             
    }

    /// <summary>
    /// Saves lastID and reloads the current scene, so the next Awake spawns that cat.
    /// </summary>
    public void Go()
    {
        csData.Inst.Set(csWords.LAST_CHAR, lastID);
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Reloads without saving lastID, so the next run keeps the stored cat.
    /// </summary>
    public void OverGo()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// In WAIT, back input opens the quit panel by sliding the main panels away; in QUIT, SETTING,
    /// SHOP and MODE it slides them back and returns to WAIT. In END it restarts through Go, and in
    /// SUMMON it returns to the end screen and hides the summoned cat.
    /// </summary>
    void Update()
    {
        switch (uiState)
        {
            case UI_STATE.WAIT:
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    sfxSc.PlaySound(1);
                    quit = false;
                    uiState = UI_STATE.QUIT;
                    // The warning shows unless never-show-again has been stored as true.
                    warnGo.SetActive(!csData.Inst.GetBool(csWords.NEVER_SHOW_AGAIN));
                    LeanTween.moveLocalY(centerGo, 4000, easeTime).setEase(uiType);
                    LeanTween.moveLocalY(leftAnchorGo, -2000, easeTime).setEase(uiType);
                }
                break;
            case UI_STATE.QUIT:
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    sfxSc.PlaySound(1);
                    quit = false;
                    uiState = UI_STATE.WAIT;
                    LeanTween.moveLocalY(centerGo, 0, easeTime).setEase(uiType);
                    LeanTween.moveLocalY(leftAnchorGo, 0, easeTime).setEase(uiType);
                }
                break;
            case UI_STATE.SETTING:
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    sfxSc.PlaySound(1);
                    quit = false;
                    uiState = UI_STATE.WAIT;
                    LeanTween.moveLocalY(centerGo, 0, easeTime).setEase(uiType);
                    LeanTween.moveLocalY(leftAnchorGo, 0, easeTime).setEase(uiType);
                }
                break;
            case UI_STATE.SHOP:
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    sfxSc.PlaySound(1);
                    quit = false;
                    uiState = UI_STATE.WAIT;
                    LeanTween.moveLocalY(centerGo, 0, easeTime).setEase(uiType);
                    LeanTween.moveLocalY(leftAnchorGo, 0, easeTime).setEase(uiType);
                }
                break;
            case UI_STATE.MODE:
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    sfxSc.PlaySound(1);
                    quit = false;
                    uiState = UI_STATE.WAIT;
                    LeanTween.moveLocalY(centerGo, 0, easeTime).setEase(uiType);
                    LeanTween.moveLocalY(leftAnchorGo, 0, easeTime).setEase(uiType);
                }
                break;
            case UI_STATE.END:
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    // Uses Go rather than OverGo, so a cat picked with SetID on the end screen is
                    // saved before the reload.
                    Go();
                }
                break;
            case UI_STATE.SUMMON:
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    sfxSc.PlaySound(1);
                    quit = false;
                    uiState = UI_STATE.END;
                    LeanTween.moveLocalY(leftAnchorGo, 0, easeTime).setEase(uiType);
                    LeanTween.moveLocalX(endingGo, 0, 0.25f).setEase(uiType);
                    // Finds the cat that SummonBar tagged Summon.
                    GameObject go = GameObject.FindWithTag("Summon");
                    go.SetActive(false);
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Acts only from WAIT. Garbage collection and asset unloading happen before play; setting
    /// gState to IDLE lets Start's wait loop continue on its next frame, and the tapped object is
    /// hidden once the center panel has slid off.
    /// </summary>
    public void TapToStart(GameObject go)
    {
        if(uiState != UI_STATE.WAIT) return;
        sfxSc.PlaySound(0);
        // The run keeps the cat spawned from the saved id, not one browsed since.
        lastID = csData.Inst.GetInt(csWords.LAST_CHAR);
        uiState = UI_STATE.PLAY;
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
        LeanTween.moveLocalX(centerGo, 2000, easeTime).setEase(uiType).setOnComplete(Play).setOnCompleteParam(go);
        gState = GAME_STATE.IDLE;
    }

    void Play(object obj)
    {
        GameObject go = obj as GameObject;
        go.SetActive(false);
    }

    /// <summary>
    /// Does nothing below the price. Gems are deducted and saved at once, and NOTHING makes back
    /// input do nothing while the end panel slides out and Summon then runs.
    /// </summary>
    public void SummonBtn()
    {
        if(csData.Inst.Gem < csData.Inst.PrizePrice) return;
        sfxSc.PlaySound(0);
        csData.Inst.Gem -= csData.Inst.PrizePrice;
        csData.Inst.Set(csWords.GEM, csData.Inst.Gem);
        uiState = UI_STATE.NOTHING;
        LeanTween.moveLocalY(leftAnchorGo, -2000, easeTime).setEase(uiType);
        LeanTween.moveLocalX(endingGo, 2000, 0.25f).setEase(uiType).setOnComplete(Summon);
    }

    /// <summary>
    /// Hides the player cat and places pooled particle 0 one unit in front of the main camera as
    /// its child; SummonBar follows 0.5 s later.
    /// </summary>
    void Summon()
    {
        sfxSc.PlaySound(3);
        unitSc.gameObject.SetActive(false);
        Camera cam = Camera.main;
        Vector3 pos = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));

        Transform tf = csObjectPool.Inst.GetParticle(0);
        tf.parent = cam.transform;
        tf.position = pos;
        tf.localPosition = Vector3.forward * 1;
        tf.gameObject.SetActive(true);
        Invoke("SummonBar", 0.5f);
    }

    /// <summary>
    /// One roll picks the cat: below 0.4 gives 2, below 0.7 gives 3, below 0.9 gives 0, otherwise
    /// 1, so the chances are 40%, 30%, 20% and 10%; a roll of 0.75 gives cat 0. The unlock is
    /// stored at once, and the cat is shown one unit in front of the camera.
    /// </summary>
    void SummonBar()
    {
        uiState = UI_STATE.SUMMON;
        int[] itemNum = new int[0];
        float random = UnityEngine.Random.Range(0f, 1f);
        if (random < 0.4f)
        {
            itemNum = new int[] { 2 };
        }
        else if (random < 0.7f)
        {
            itemNum = new int[] { 3 };
        }
        else if (random < 0.9f)
        {
            itemNum = new int[] { 0 };
        }
        else
        {
            itemNum = new int[] { 1 };
        }
        // Integer overload with an exclusive maximum; with one-element arrays it always returns 0.
        random = UnityEngine.Random.Range(0, itemNum.Length);
        casheSummon = itemNum[(int)random];
        csData.Inst.Set(csWords.IS_CHARA_UNLOCKED + casheSummon, true);
        Camera cam = Camera.main;
        Vector3 pos = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
        GameObject go = Instantiate(Resources.Load("Cats/cat" + casheSummon)) as GameObject;
        Transform tf = go.transform;
        tf.parent = cam.transform;
        tf.position = pos;
        tf.localPosition = Vector3.forward * 1;
        tf.gameObject.SetActive(true);
        // The tag lets Update's SUMMON case find and hide this cat.
        go.tag = "Summon";
        tf = tf.FindChild("cu_cat");
        tf.localEulerAngles = Vector3.up * 180;
        LeanTween.moveLocalX(endingGo, 4000, 0.25f).setEase(uiType);
    }

    /// <summary>
    /// Makes the drawn cat current and reloads through Go, which saves it.
    /// </summary>
    public void SummonGo()
    {
        lastID = casheSummon;
        Go();
    }

    public void Quit()
    {
        Application.Quit();
    }

    /// <summary>
    /// Defers to Update, which handles the flag in the same frame order as Escape.
    /// </summary>
    public void BackBtn()
    {
        quit = true;
    }

    public void ShopBtn()
    {
        sfxSc.PlaySound(0);
        uiState = UI_STATE.SHOP;
        LeanTween.moveLocalY(centerGo, -2000, easeTime).setEase(uiType);
        LeanTween.moveLocalY(leftAnchorGo, -2000, easeTime).setEase(uiType);
    }

    /// <summary>
    /// Fills the three labels with the other modes in ascending order and writes each mode's number
    /// into the label's name. In ZIGZAG they read jump, step back and memory with names 0, 2 and 3.
    /// </summary>
    public void ModeBtn()
    {
        sfxSc.PlaySound(0);
        uiState = UI_STATE.MODE;
        switch (mode)
        {
            case MODE.JUMP:
                modeLbls[0].text = Linguist.Inst.GetString(StringUID.MODE_ZIGZAG);
                modeLbls[0].name = "1";
                modeLbls[1].text = Linguist.Inst.GetString(StringUID.MODE_STEP_BACK);
                modeLbls[1].name = "2";
                modeLbls[2].text = Linguist.Inst.GetString(StringUID.MEMORY);
                modeLbls[2].name = "3";
                break;
            case MODE.ZIGZAG:
                modeLbls[0].text = Linguist.Inst.GetString(StringUID.MODE_JUMP);
                modeLbls[0].name = "0";
                modeLbls[1].text = Linguist.Inst.GetString(StringUID.MODE_STEP_BACK);
                modeLbls[1].name = "2";
                modeLbls[2].text = Linguist.Inst.GetString(StringUID.MEMORY);
                modeLbls[2].name = "3";
                break;
            case MODE.STEP_BACK:
                modeLbls[0].text = Linguist.Inst.GetString(StringUID.MODE_JUMP);
                modeLbls[0].name = "0";
                modeLbls[1].text = Linguist.Inst.GetString(StringUID.MODE_ZIGZAG);
                modeLbls[1].name = "1";
                modeLbls[2].text = Linguist.Inst.GetString(StringUID.MEMORY);
                modeLbls[2].name = "3";
                break;
            case MODE.MEMORY:
                modeLbls[0].text = Linguist.Inst.GetString(StringUID.MODE_JUMP);
                modeLbls[0].name = "0";
                modeLbls[1].text = Linguist.Inst.GetString(StringUID.MODE_ZIGZAG);
                modeLbls[1].name = "1";
                modeLbls[2].text = Linguist.Inst.GetString(StringUID.MODE_STEP_BACK);
                modeLbls[2].name = "2";
                break;
            default:
                break;
        }
        LeanTween.moveLocalY(centerGo, -4000, easeTime).setEase(uiType);
        LeanTween.moveLocalY(leftAnchorGo, -2000, easeTime).setEase(uiType);
    }

    /// <summary>
    /// The label name must be a number; int.Parse throws on anything else. The reload makes Awake
    /// read the new mode.
    /// </summary>
    public void ModeSelect(GameObject go)
    {
        int index = int.Parse(go.name);
        csData.Inst.Set(csWords.MODE, index);
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    public void SettingBtn()
    {
        sfxSc.PlaySound(0);
        uiState = UI_STATE.SETTING;
        LeanTween.moveLocalY(centerGo, 2000, easeTime).setEase(uiType);
        LeanTween.moveLocalY(leftAnchorGo, -2000, easeTime).setEase(uiType);
    }

    public void OnNeverShowAgain(bool boolean)
    {
        sfxSc.PlaySound(0);
        csData.Inst.Set(csWords.NEVER_SHOW_AGAIN, boolean);
    }

    /// <summary>
    /// Slides the amount label in, then ReturnAward moves it back up to 1000 after 1.5 s.
    /// </summary>
    public void DisplayAward(int amount)
    {
        sfxSc.PlaySound(2);
        awardLbl.text = amount.ToString();
        LeanTween.moveLocalY(awardLbl.gameObject, 0, easeTime).setEase(uiType);
        Invoke("ReturnAward", 1.5f);
    }

    private void ReturnAward()
    {
        LeanTween.moveLocalY(awardLbl.gameObject, 1000, easeTime).setEase(uiType);
    }

    /// <summary>
    /// Tries two ad providers in order and falls back to a toast with the message from csInfo.
    /// </summary>
    public void ShowAd()
    {
        if (csVungleManager.GetReadyToVungle())
        {
            csVungleManager.ShowVungleAD();
        }
        else if (csUnityAdManager.GetReadyToUnityAD())
        {
            csUnityAdManager.ShowAd();
        }
        else
        {
            string message = csInfo.Inst.GetReadyToAD();
            AndroidToast.ShowToastNotification(message);
        }
    }

    public void ShowLeaderboard()
    {
        sfxSc.PlaySound(0);
        csGooglePlay.Inst.ShowLeaderBoards();
    }

    /// <summary>
    /// (row - (preBlock - 1)) * 0.3; for row 12 and preBlock 5 this is (12 - 4) * 0.3 = 2.4.
    /// </summary>
    public float GetNextRow()
    {
        return (row - (preBlock - 1)) * gridSize;
    }

    #endregion
}
