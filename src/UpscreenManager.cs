/*
 * Shows one overlay screen at a time by moving the chosen child to this object's x and y while
 * keeping its own z. The screen goes back to its recorded start position when it is closed or
 * replaced. UpscreenSet must run first, and InitUpscreen calls it, to fill the parallel objects
 * and positions lists from direct children, skipping the child named Blocker.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpscreenManager : MonoBehaviour
{
    public GameObject blocker;
    public bool isUp;
    public string now_up { get; private set; }
    public string prev_up { get; private set; }

    public List<GameObject> objects = new List<GameObject>();
    public List<Vector3> positions = new List<Vector3>();

    public void InitUpscreen()
    {
        now_up = string.Empty;

        UpscreenSet();
    }

    public void Show(string upscreen_name)
    {
        // When switching screens, the old screen is recorded in prev_up and returned to its place
        // before the new one moves in.
        if (now_up == string.Empty)
        {
            UpscreenEnable(upscreen_name);
        }
        else
        {
            prev_up = now_up;
            UpscreenDisable(prev_up);
            UpscreenEnable(upscreen_name);
        }

        // An unknown name moves nothing but is still recorded as the current screen, and isUp
        // becomes true.
        now_up = upscreen_name;

        isUp = true;
    }

    public void Close()
    {
        UpscreenDisable(now_up);
        now_up = string.Empty;
        prev_up = string.Empty;

        isUp = false;
    }

    void UpscreenEnable(string screen_name)
    {
        var pos_x = this.gameObject.transform.position.x;
        var pos_y = this.gameObject.transform.position.y;

        for (int i = 0; i < objects.Count; i++)
        {
            if (screen_name == objects[i].transform.name)
            {
                var pos_z = objects[i].transform.position.z;
                objects[i].transform.position = new Vector3(pos_x, pos_y, pos_z);
                break;
            }
        }
    }

    void UpscreenDisable(string screen_name)
    {
        for (int i = 0; i < objects.Count; i++)
        {
            if (screen_name == objects[i].transform.name)
            {
                // positions shares indices with objects, so index i restores the start position
                // captured in UpscreenSet.
                objects[i].transform.position = positions[i];
                break;
            }
        }
    }

    public void UpscreenSet()
    {
        // Each call appends to objects and positions without clearing them first.
        var children = this.transform.GetChildrenWithoutGrandchildren<Transform>();
        for(int i = 0 ; i < children.Count ; i++)
        {
            if(children[i].name == "Blocker")
            {
                this.blocker = children[i].gameObject;
                continue;
            }

            //Blockerはすり抜けられないバリアのようなもの
            //blocker以外を除いたものをListにする
            objects.Add(children[i].gameObject);
            positions.Add(children[i].position);
        }
    }
}
