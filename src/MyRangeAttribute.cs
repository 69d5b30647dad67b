/*
 * An attribute that stores a min and max for either int or float fields; the chosen constructor
 * fills one pair and leaves the other at 0. For example, MyRange(0.0f, 10.0f) gives MinF 0 and
 * MaxF 10, while MinI and MaxI stay 0.
 */
using UnityEngine;

/// <summary>
/// Rangeの最小値、最大値が変数で定義できるようにしてみた
/// </summary>
public class MyRangeAttribute : PropertyAttribute
{
    private float min_f = 0.0f;
    private float max_f = 0.0f;
    private int min_i = 0;
    private int max_i = 0;

    public float MinF { get { return min_f; } }
    public float MaxF { get { return max_f; } }
    public int MinI { get { return min_i; } }
    public int MaxI { get { return max_i; } }

    public MyRangeAttribute(int arg_min, int arg_max)
    {
        min_i = arg_min;
        max_i = arg_max;
    }

    public MyRangeAttribute(float arg_min, float arg_max)
    {
        min_f = arg_min;
        max_f = arg_max;
    }
}
