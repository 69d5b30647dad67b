/*
 * Blits a texture through a material with the given "_Range" into a RenderTexture. It then toggles
 * the required Mask off and on so the mask rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Mask), typeof(RawImage))]
public class FadeUI : MonoBehaviour, IFade
{
    [SerializeField] Material mat;
    [SerializeField] RenderTexture rt;
    [SerializeField] Texture texture;

    public float Range { get; private set; }

    public void UpdateMaskCutout(float range)
    {
        Range = range;
        mat.SetFloat("_Range", range);
        Graphics.Blit(texture, rt, mat);

        var mask = GetComponent<Mask>();
        mask.enabled = false;
        mask.enabled = true;
    }
}
