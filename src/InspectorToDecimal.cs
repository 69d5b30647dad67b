/*
 * An empty PropertyAttribute that carries no data and serves only as a marker on fields.
 */
using UnityEngine;

public class InspectorToDecimal : PropertyAttribute
{

}
