// Small replacement for the outside VehicleBehaviour wheel physics (not the real one): no wheels or tyres,
// a signed Speed in m/s that throttle raises and brakes lower, moving and turning the transform.
using System;
using UnityEngine;

namespace VehicleBehaviour;

public class WheelVehicle : MonoBehaviour
{
    public float throttleInput, brakeInput, steerInput, handbrakeInput, Speed;
    public float Acceleration = 8, BrakeForce = 12, Drag = 0.1f, TurnRate = 3;
    Vector3 StartPosition;
    Quaternion StartRotation;

    void Start() { StartPosition = transform.position; StartRotation = transform.rotation; }

    void Update()
    {
        float dt = Time.deltaTime, stop = (brakeInput + handbrakeInput) * BrakeForce * dt;
        Speed += (throttleInput * Acceleration - Drag * Speed) * dt;
        Speed = Speed > 0 ? MathF.Max(0, Speed - stop) : MathF.Min(0, Speed + stop);
        float yaw = transform.eulerAngles.y + steerInput * Speed * TurnRate * dt;
        transform.rotation = Quaternion.Euler(0, yaw, 0);
        transform.position += new Vector3(MathF.Sin(yaw * MathF.PI / 180), 0, MathF.Cos(yaw * MathF.PI / 180)) * (Speed * dt);
    }

    public void ResetVehicle()
    {
        Speed = 0;
        transform.position = StartPosition;
        transform.rotation = StartRotation;
    }
}
