/*
 * Pairs a left and a right TrailerWheelInfo so one axle edits as a unit.
 */
using System;
using UnityEngine;

[Serializable]
public class TrailerAxleInfo
{
    public TrailerWheelInfo leftWheel;
    public TrailerWheelInfo rightWheel;
}
