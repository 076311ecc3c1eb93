/*
 * Pairs a left and a right WheelInfo so one axle edits as a unit.
 */
using System;
using UnityEngine;

[Serializable]
public class TrailerAxleInfo
{
    public WheelInfo leftWheel;
    public WheelInfo rightWheel;
}
