/*
 * Groups a spiral's tuning values: arm count, spacing, turning, offset, speed, fade and size.
 */
using UnityEngine;


public struct SpiralSettings
{
    public int numArms;
    public int numPPA;
    public float partSep;
    public float turnDist;
    public float vertDist;
    public float originOffset;
    public float turnSpeed;
    public float fade;
    public float size;
}
