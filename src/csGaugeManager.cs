/*
 * Keeps the run's countdown: GuageUpdate drains curTime by frame time and ends the game when it
 * reaches zero, CurTime's setter caps additions at 30, and Tick flashes the bar cyan for 0.05 s.
 */
using UnityEngine;
using System.Collections;

public class csGaugeManager : MonoBehaviour
{
    public float CurTime
    {
        get { return curTime; }
        set
        {
            curTime = value;
            if (curTime >= maxTime) curTime = maxTime;
        }
    }
    public UISprite timeBarSpr;
    Color curColor;

    const float maxTime = 30;
    /// <summary>
    /// A run starts with 27 of the 30 seconds.
    /// </summary>
    float curTime = 27;

	void Start()
    {
        curColor = timeBarSpr.color;
    }
	
    IEnumerator GuageUpdate()
    {
        while (true)
        {
            curTime -= Time.deltaTime;
            if (curTime <= 0)
            {
                curTime = 0;
                csGameManager.Inst.GameOver();
                csGameManager.Inst.unitSc.Sleep();
                break;
            }
            timeBarSpr.fillAmount = curTime / maxTime;
            yield return null;
        }
    }

    IEnumerator Tick()
    {
        timeBarSpr.color = Color.cyan;
        yield return new WaitForSeconds(0.05f);
        timeBarSpr.color = curColor;
    }
}
