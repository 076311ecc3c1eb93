/*
 * Links a wheel collider to its visual transform, with a brake torque kept out of the Inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class TrailerWheelInfo
{
    [Tooltip("Wheel collider corresponding to the wheel. One of the parents has to have Rigidbody for it to work!")]
    public WheelCollider collider;
    [Tooltip("Visual wheel transform corresponding to the wheel")]
    public Transform visual;
    [HideInInspector]
    public float brakeTorque;
}
