/*
 * Pushes a serialized sorting layer name and order to every Renderer on the object. This happens
 * on Awake and, because the component runs in edit mode, whenever inspector values change. Each
 * property setter stores the value and applies it to all renderers at once.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class SortingLayer : MonoBehaviour
{
	[SerializeField]
	private int orderInLayer;

	private Renderer _renderer;

	[SerializeField]
	[SortingLayer]
	private string layerName = "Default";

	private void Awake()
	{
		LayerName = layerName;
		OrderInLayer = orderInLayer;
	}

	private void OnValidate() 
	{
		LayerName = layerName;
		OrderInLayer = orderInLayer;
    }

    public string LayerName
    {
        get { return layerName; }
        set
        {
            layerName = value;
            foreach (var r in GetComponents<Renderer>())
            	r.sortingLayerName = layerName;
        }
    }

    public int OrderInLayer
    {
        get { return orderInLayer; }
        set
        {
            orderInLayer = value;
            foreach (var r in GetComponents<Renderer>())
             	r.sortingOrder = orderInLayer;
        }
    }
}

class SortingLayerAttribute : PropertyAttribute
{
    public SortingLayerAttribute()
    {
    }
}
