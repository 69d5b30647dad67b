/*
 * Drives a three-dial clock puzzle in which the yellow, red and blue buttons each turn their own
 * dial one 30-degree step and count the step. A press disables only the pressed button's collider
 * and squashes that button with its scale tween. BtnCol re-enables all three colliders 0.2 seconds
 * later. After every press NeedleCheck compares the three counters with the target positions, and
 * on a match mana is told to run ClockAfter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClockInputSt15 : MonoBehaviour{

    public Manager15 mana;

    public GameObject yellowbtn;
    public GameObject redbtn;
    public GameObject bluebtn;

    public TweenRotation yellow;
    public TweenRotation red;
    public TweenRotation blue;

    int yellowcnt;
    int redcnt;
    int bluecnt;
    bool clockafter;

    public void OnYellowBtn(){
        AudioController.Play("inputbutton");
        yellowbtn.GetComponent<Collider>().enabled = false;
        yellowbtn.GetComponent<TweenScale>().PlayForward();
        // The tween runs from the current step's angle to the next step's angle on z. For example,
        // yellowcnt 3 gives from -90 to -120 and leaves the count at 4.
        yellow.from = new Vector3(0f,0f,yellowcnt*-30f);
        yellowcnt++;
        yellow.to = new Vector3(0f,0f,yellowcnt*-30f);
        // Twelve steps make a full turn, so the count wraps to 0. At count 11 the tween still runs
        // from -330 to -360, which shows the same face as 0, and the next press then runs from 0
        // to -30.
        if(yellowcnt>=12){
            yellowcnt = 0;
        }
        yellow.ResetToBeginning();
        yellow.PlayForward();
        StartCoroutine(IYellowAfter());
        StartCoroutine(BtnCol());
        NeedleCheck();
    }
    IEnumerator IYellowAfter(){
        yield return new WaitForSeconds(0.1f);
        yellowbtn.GetComponent<TweenScale>().PlayReverse();
    }

    public void OnRedBtn(){
        AudioController.Play("inputbutton");
        redbtn.GetComponent<Collider>().enabled = false;
        redbtn.GetComponent<TweenScale>().PlayForward();
        red.from = new Vector3(0f,0f,redcnt*-30f);
        redcnt++;
        red.to = new Vector3(0f,0f,redcnt*-30f);
        if(redcnt>=12){
            redcnt = 0;
        }
        red.ResetToBeginning();
        red.PlayForward();
        StartCoroutine(IRedAfter());
        StartCoroutine(BtnCol());
        NeedleCheck();
    }
    IEnumerator IRedAfter(){
        yield return new WaitForSeconds(0.1f);
        redbtn.GetComponent<TweenScale>().PlayReverse();
    }

    public void OnBlueBtn(){
        AudioController.Play("inputbutton");
        bluebtn.GetComponent<Collider>().enabled = false;
        bluebtn.GetComponent<TweenScale>().PlayForward();
        blue.from = new Vector3(0f,0f,bluecnt*-30f);
        bluecnt++;
        blue.to = new Vector3(0f,0f,bluecnt*-30f);
        if(bluecnt>=12){
            bluecnt = 0;
        }
        blue.ResetToBeginning();
        blue.PlayForward();
        StartCoroutine(IBlueAfter());
        StartCoroutine(BtnCol());
        NeedleCheck();
    }
    IEnumerator IBlueAfter(){
        yield return new WaitForSeconds(0.1f);
        bluebtn.GetComponent<TweenScale>().PlayReverse();
    }

    /// <summary>
    /// All three buttons share this coroutine. A press on one button therefore also re-enables any
    /// other button that is still disabled from its own earlier press.
    /// </summary>
    IEnumerator BtnCol(){
        yield return new WaitForSeconds(0.2f);
        yellowbtn.GetComponent<Collider>().enabled = true;
        redbtn.GetComponent<Collider>().enabled = true;
        bluebtn.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// This matches only when the counters read 7, 10 and 5 at the same time, which leaves the
    /// dials resting at -210, -300 and -150 degrees.
    /// </summary>
    void NeedleCheck(){
        if(yellowcnt==7&&redcnt==10&&bluecnt==5&&!clockafter){
            // 合ったら0.5秒後に一度だけManager15へClockAfterを送る
            clockafter = true;
            StartCoroutine(IClockAfter());
        }
    }

    IEnumerator IClockAfter(){
        yield return new WaitForSeconds(0.5f);
        mana.SendMessage("ClockAfter");
    }
}
