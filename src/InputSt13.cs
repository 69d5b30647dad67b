/*
 * Handles a keypad entry. Each key press records the digit parsed from the pressed object's name,
 * lights the next confirm lamp and bounces the key. OK compares the recorded digits with the fixed
 * answer list. A match shows the OK lamp and the clear object, then sends InputAfter to mana 0.5
 * seconds later. A mismatch shows the NG lamp and empties the entry for a new attempt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputSt13 : MonoBehaviour{
    public Manager13 mana;

    public List<TweenScale> keys = new List<TweenScale>();
    public TweenScale okkey;

    private List<int> pushes = new List<int>();
    /// <summary>
    /// This is the expected press order. Keys are identified by their object names parsed as
    /// integers, and the same integer indexes keys.
    /// </summary>
    private List<int> answers = new List<int>(){4,0,2,5,1};

    public GameObject oklamp;
    public GameObject nglamp;
    public GameObject clearafter;

    public List<GameObject> confirms = new List<GameObject>();

    private int pushcnt;

    public void InputInit(){
        pushes.Clear();
    }

    public void OnKey(GameObject obj){
        AudioController.Play("inputbutton");
        // One confirm light goes on per press, in press order, while lights are left; a longer entry
        // fails at OK. pushcnt is reset only by a wrong answer.
        if(pushcnt < confirms.Count) confirms[pushcnt].SetActive(true);
        pushcnt++;
        PushedKey(obj.name);
    }

    void PushedKey(string name){
        int key = -1;
        int.TryParse(name,out key);
        if(key>=0){
            pushes.Add(key);
        }
        keys[key].GetComponent<Collider>().enabled = false;
        keys[key].PlayForward();
        StartCoroutine(IKeyMove(key));
    }
    /// <summary>
    /// Keeps the key unclickable through the whole 0.4-second press-and-release bounce, so one key
    /// cannot be recorded twice mid-animation.
    /// </summary>
    IEnumerator IKeyMove(int key){
        yield return new WaitForSeconds(0.2f);
        keys[key].PlayReverse();
        yield return new WaitForSeconds(0.2f);
        keys[key].GetComponent<Collider>().enabled = true;
    }

    public void OnOkKey(){
        okkey.PlayForward();
        StartCoroutine(IOkPush());
        if(MyExtention.ListEqual<int>(pushes,answers)){
            AudioController.Play("correct");
            clearafter.SetActive(true);
            oklamp.SetActive(true);
            StartCoroutine(IOkBtn());
        }else{
            AudioController.Play("decorrect");
            nglamp.SetActive(true);
            pushes.Clear();
            pushcnt = 0;
            StartCoroutine(INgBack());
        }
    }
    IEnumerator IOkPush(){
        yield return new WaitForSeconds(0.1f);
        okkey.PlayReverse();
    }
    IEnumerator IOkBtn(){
        yield return new WaitForSeconds(0.5f);
        mana.SendMessage("InputAfter");
    }
    /// <summary>
    /// Turns off every confirm lamp, in step with pushcnt having been reset to 0.
    /// </summary>
    IEnumerator INgBack(){
        yield return new WaitForSeconds(0.5f);
        nglamp.SetActive(false);
        for(int i = 0;i<confirms.Count;i++){
            confirms[i].SetActive(false);
        }
    }
}
