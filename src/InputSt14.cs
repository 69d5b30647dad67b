/*
 * Checks a three-button sequence that is judged on release. Each press counts toward five and
 * pushes its button tween, and each release records the button's index. When the fifth press is
 * released, KeyCheck locks all buttons. It accepts only if the released order matches the answer
 * list and the fifth button was held for at least one second. Success sends TenkeyAfter to mana
 * after 0.5 seconds; failure resets the counters and unlocks the buttons after 0.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputSt14 : MonoBehaviour{
    public Manager14 mana;

    public List<TweenScale> btns = new List<TweenScale>();

    public GameObject oklamp;
    public GameObject nglamp;
    public GameObject clearafter;

    private List<int> pushed = new List<int>();
    /// <summary>
    /// By index, the release order is Key03, Key02, Key02, Key03, then Key01 last, held down.
    /// </summary>
    private List<int> answers = new List<int>(){2,1,1,2,0};

    private int keycnt;
    private float pushtime;

    /// <summary>
    /// pushtime grows only after the fifth press, so at release it holds how long that last button
    /// was down. For example, 1.2 seconds passes the check and 0.8 seconds fails it.
    /// </summary>
    private void Update() {
        if(keycnt>=5){
            pushtime += Time.deltaTime;
        }
    }

    public void OnKey01(){
        AudioController.Play("inputbutton");
        keycnt++;
        btns[0].PlayForward();
    }
    public void ReleaseKey01(){
        pushed.Add(0);
        btns[0].PlayReverse();
        if(keycnt>=5){
            KeyCheck();
        }
    }

    public void OnKey02(){
        AudioController.Play("inputbutton");
        keycnt++;
        btns[1].PlayForward();
    }
    public void ReleaseKey02(){
        pushed.Add(1);
        btns[1].PlayReverse();
        if(keycnt>=5){
            KeyCheck();
        }
    }

    public void OnKey03(){
        AudioController.Play("inputbutton");
        keycnt++;
        btns[2].PlayForward();
    }
    public void ReleaseKey03(){
        pushed.Add(2);
        btns[2].PlayReverse();
        if(keycnt>=5){
            KeyCheck();
        }
    }

    void KeyCheck(){
        for(int i = 0;i<btns.Count;i++){
            btns[i].GetComponent<Collider>().enabled = false;
        }
        if(MyExtention.ListEqual<int>(pushed,answers)&&pushtime >= 1){
            AudioController.Play("correct");
            keycnt = 0;
            pushtime = 0;
            clearafter.SetActive(true);
            oklamp.SetActive(true);
            StartCoroutine(IOkBtn());
        }else{
            AudioController.Play("decorrect");
            nglamp.SetActive(true);
            keycnt = 0;
            pushtime = 0;
            pushed.Clear();
            StartCoroutine(INgBtn());
        }
    }

    IEnumerator IOkBtn(){
        yield return new WaitForSeconds(0.5f);
        oklamp.SetActive(false);
        mana.SendMessage("TenkeyAfter");
    }

    IEnumerator INgBtn(){
        yield return new WaitForSeconds(0.5f);
        nglamp.SetActive(false);
        for(int i = 0;i<btns.Count;i++){
            btns[i].GetComponent<Collider>().enabled = true;
        }
    }
}
