/*
 * A country's code, read by touch raycasts from the grandparent of a hit point.
 */
using UnityEngine;

public class CountryCollider : MonoBehaviour {

    public int code;
}
