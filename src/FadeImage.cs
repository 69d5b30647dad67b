/*
 * A UI Graphic that drives a cutout fade through its own material. UpdateMaskCutout writes 1 -
 * range to "_Range" and turns the component off at range 0.
 */
using UnityEngine;
using UnityEngine.UI;
using MyFader;

public class FadeImage : Graphic, IFade
{
    [SerializeField] Texture maskTexture;

    public float Range { get; private set; }

    public void UpdateMaskCutout(float range)
    {
        Range = range;
        enabled = true;

        material.SetFloat("_Range", 1f - range);

        if (range == 0.0f) enabled = false;
    }


    public void UpdateMaskTexture(Texture texture)
    {
        material.SetTexture("_MaskTex", texture);
        material.SetColor("_Color", color);
    }
}
