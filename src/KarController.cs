/*
 * KarController derives mph, engine RPM, gear, wheel slip and turbo pressure from WheelVehicle's
 * speed and throttle; Exhaust shows its Flame for 0.3 s after each BlowFlame.
 */
using UnityEngine;
using VehicleBehaviour;

namespace ralrito
{
    public class KarController : MonoBehaviour
    {
        public WheelVehicle Vehiclecontroller;
        public float[] GearRatios = { 3.6f, 2.2f, 1.5f, 1.1f, 0.9f };
        public float FinalDrive = 3.7f, WheelRadius = 0.33f, IdleRPM = 900, MaxEngineRPM = 7500;
        public int CurrentGear;
        public bool isTurbo;
        public float maxTurboPsi = 15, turboPsi;
        public AudioSource blowSound, ExhaustFire;
        public Exhaust exhaust;

        public float SpeedMPH => Vehiclecontroller.Speed * 2.237f;

        /// <summary>
        /// At 10 speed: 10 / 2.07 m circumference = 4.82 rev/s, × 60 × 3.6 × 3.7 ≈ 3854 RPM, held
        /// between 900 and 7500.
        /// </summary>
        public float EngineRPM => Mathf.Clamp(Mathf.Abs(Vehiclecontroller.Speed) / (2 * Mathf.PI * WheelRadius) * 60 * GearRatios[CurrentGear] * FinalDrive, IdleRPM, MaxEngineRPM);

        public void ShiftUp() { if (CurrentGear < GearRatios.Length - 1) CurrentGear++; }

        public void DownShift() { if (CurrentGear > 0) CurrentGear--; }

        // no tyres in the physics: full throttle in first gear at low speed spins the driven wheels
        public bool DetectSlip() => Vehiclecontroller.throttleInput > 0.5f && CurrentGear == 0 && Mathf.Abs(SpeedMPH) < 10;

        void Update()
        {
            // At 3854 RPM a turbo aims for 15 × 3854 / 7500 ≈ 7.7 psi; pressure closes 2 ×
            // deltaTime of the gap each frame.
            float boost = isTurbo && Vehiclecontroller.throttleInput > 0 ? maxTurboPsi * EngineRPM / MaxEngineRPM : 0;
            turboPsi = Mathf.Lerp(turboPsi, boost, 2 * Time.deltaTime);
        }
    }

    public class Exhaust : MonoBehaviour
    {
        public GameObject Flame;
        float FlameTime;

        public void BlowFlame()
        {
            Flame.SetActive(true);
            FlameTime = 0.3f;
        }

        void Update()
        {
            if ((FlameTime -= Time.deltaTime) <= 0) Flame.SetActive(false);
        }
    }
}
