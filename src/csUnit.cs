using UnityEngine;

/// <summary>
/// The cat: each move is a short tween that sets the animator state. JUMP moves along the stair,
/// ZIGZAG and MEMORY to the game manager's nextVec, STEP_BACK along x to the target.
/// </summary>
public class csUnit : MonoBehaviour
{
    private Transform catTf;
    private Animator anim;
    // Where the last move ends, so a tap during a move goes on from there.
    private Vector3 goal;

    private const float moveTime = 0.1f;
    private const float fallTime = 0.5f;
    private const float fallDepth = 3f;

    public Transform CatTf
    {
        get { return catTf; }
    }

    void Awake()
    {
        catTf = transform;
        anim = GetComponent<Animator>();
        goal = catTf.position;
    }

    public void SetAnimator(string state)
    {
        anim.Play(state);
    }

    LTDescr Move(Vector3 to, string state)
    {
        SetAnimator(state);
        goal = to;
        return LeanTween.move(gameObject, to, moveTime);
    }

    public void Run(float x)
    {
        Move(new Vector3(x, goal.y, 0f), "RUN");
    }

    public void Jump(float x, float y)
    {
        Move(new Vector3(x, y, 0f), "JUMP");
    }

    /// <summary>
    /// A jump onto a level block: the cat hangs at the block's near edge and falls.
    /// </summary>
    public void Hang(float x, float y)
    {
        Move(new Vector3(x - csGameManager.Inst.GridSize * 0.5f, y, 0f), "HANG").setOnComplete(Falling);
    }

    /// <summary>
    /// A run into a higher step: the cat bumps against it.
    /// </summary>
    public void Gick()
    {
        Move(goal + Vector3.right * csGameManager.Inst.GridSize * 0.5f, "GICK");
    }

    public void Rotate(float angle)
    {
        catTf.localEulerAngles = Vector3.up * angle;
    }

    public void Run()
    {
        Move(csGameManager.Inst.nextVec, "RUN");
    }

    /// <summary>
    /// A wrong turn: the cat runs to nextVec, off the path, and drops there.
    /// </summary>
    public void Fall()
    {
        Move(csGameManager.Inst.nextVec, "RUN").setOnComplete(Falling);
    }

    /// <summary>
    /// STEP_BACK: runs the distance backed up forward, then the mode judges the landing.
    /// </summary>
    public void ApproachRun(float distance)
    {
        Move(catTf.position + Vector3.right * distance, "RUN").setOnComplete(csGameManager.Inst.modeStepBack.Judge);
    }

    public void RunOnMark(float x)
    {
        Move(new Vector3(x, catTf.position.y, 0f), "RUN").setOnComplete(Arrange);
    }

    void Arrange()
    {
        csGameManager.Inst.modeStepBack.StartCoroutine(csGameManager.Inst.modeStepBack.StepBackArrange());
    }

    public void Falling()
    {
        SetAnimator("FALL");
        LeanTween.moveY(gameObject, catTf.position.y - fallDepth, fallTime);
    }

    public void Sleep()
    {
        SetAnimator("SLEEP");
    }
}
