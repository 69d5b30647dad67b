/*
 * Fades a group of child SpriteRenderers together, in edit mode as well as play mode. OnEnable
 * gathers the children once, sorted by name. OnValidate pushes alpha to them when it is edited in
 * the inspector, and LerpAlpha pushes it frame by frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class SpriteParts : MonoBehaviour
{
    protected List<SpriteRenderer> sprites = new List<SpriteRenderer>();

    [MyRangeAttribute(0f,1f)]
    public float alpha = 1f;

    void OnEnable()
    {
        // The list is filled only while empty and never cleared, so children added after the first
        // enable are not picked up.
        if (sprites.Count == 0)
        {
            foreach (var s in transform.GetComponentsInChildren<SpriteRenderer>().OrderBy(t => t.name))
            {
                sprites.Add(s);
            }
        }
    }

    void OnValidate()
    {
        SetAlphqa(alpha);
    }

    void SetAlphqa(float _alpha)
    {
        for (int i = 0; i < sprites.Count; i++)
        {
            if (sprites[i] != null)
            {
                sprites[i].SetColor(_alpha);
            }
        }
    }

    /// <param name="interval">秒</param>
    public IEnumerator LerpAlpha(bool fadein, float interval)
    {
        var starttime = Time.timeSinceLevelLoad;
        var diff = Time.timeSinceLevelLoad - starttime;
        float min = fadein ? 0f : 1f;
        float max = fadein ? 1f : 0f;
        SetAlphqa(min);
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            // Fading in over 2 seconds, 0.5 seconds in gives 0.25. Mathf.Lerp clamps t, so the
            // last frame's overshoot stays at max.
            alpha = Mathf.Lerp(min, max, diff / interval);
            SetAlphqa(alpha);
            yield return null;
        }
        // This sets the exact end value even if the last frame stopped short.
        SetAlphqa(max);
        yield return null;
    }
}
