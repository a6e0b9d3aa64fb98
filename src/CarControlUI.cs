/*
 * Shows a car's dashboard and turns player input into car commands every frame. Arrow keys, or the
 * public Throttle, Brake, Steer, Shift and HandBrake methods, store input. Update redraws the RPM
 * and boost needles and the gear, RPM and speed text, then InputControl passes the stored input to
 * CarControl.Vehiclecontroller. ExhaustTimer counts the seconds the throttle is held, and
 * InputControl spends that count on blow-off and flame effects once the throttle is released.
 * Holding the brake near standstill for more than two seconds switches to reversing, where brake
 * becomes negative throttle.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using VehicleBehaviour;

public class CarControlUI : MonoBehaviour
{

    public ralrito.KarController CarControl;
    public Transform RPMNeedle;
    public Transform BoostNeedle;
    public Text RPMDigit;
    public Text GearDigit;
    public Text MaxPsi;
    public Text Speed;
    public GameObject ShiftUp;
    public GameObject ShiftDown;
    public GameObject BoostGuage;
    private float RPMNeedleRotation;
    private float BoostNeedleRotation;
    private float ThrottleInput;
    private float BrakeInput;
    private float SteerInput;
    /// <summary>
    /// Seconds the brake has been held below 1 MPH; it is reset only when the car moves forward
    /// above 1 MPH.
    /// </summary>
    private float ReverseTime;
    private bool Reversing;
    /// <summary>
    /// Whole seconds counted by ExhaustTimer while the throttle is held; set back to 0 after an
    /// exhaust effect fires.
    /// </summary>
    private float ExhaustTime;
    /// <summary>
    /// Divisor of the RPM needle's lerp factor: 20 eases the needle at 1/20 of the gap per frame, 1
    /// snaps it. It starts at 0, so 1/RPMslip is infinite and Quaternion.Lerp, which clamps t to 1,
    /// snaps the needle.
    /// </summary>
    private float RPMslip;
    private bool StopNeedle;

    private float NeedleStopTime;

    /// <summary>
    /// Needle angle in degrees when EngineRPM equals MaxEngineRPM.
    /// </summary>
    public float RPMNeedleMaxRot = 220;
    public float BoostNeedleMaxRot = 110;


    void Start()
    {
        StartCoroutine(ExhaustTimer());
    }

    /// <summary>
    /// Checks once a second and adds 1 only if throttleInput is above 0 at that moment; the loop
    /// ends for good if Vehiclecontroller becomes null.
    /// </summary>
    IEnumerator ExhaustTimer()
    {
        while (CarControl.Vehiclecontroller != null)
        {
            if (CarControl.Vehiclecontroller.throttleInput > 0)
            {
                ExhaustTime++;
            }
            yield return new WaitForSeconds(1);
        }
        
    }

    void Update()
    {

      
        // Key reading runs first so this frame's key changes reach InputControl at the end of
        // Update.
        KeyInput();
        RPMneedle();
        Geardigit();
        RPMdigit();
        Boostneedle();
        UpdateSpeed();

        InputControl();
    }

    public void ResetCar()
    {
        CarControl.Vehiclecontroller.ResetVehicle();
    }

    void UpdateSpeed()
    {

        // Abs keeps reversing speed positive; F0 rounds, e.g. 23.6 becomes "24MPH".
        Speed.text = Mathf.Abs(CarControl.SpeedMPH).ToString("F0") + "MPH";
        
    }

    void OnEnable()
    {
       // Without a CarControl the boost gauge keeps whatever active state it already had.
       if(!CarControl)
        {
            return;
        }

        if (CarControl.isTurbo)
        {
            MaxPsi.text = CarControl.maxTurboPsi.ToString("##");
            BoostGuage.SetActive(true);
        }
        else BoostGuage.SetActive(false);
    }

    void Boostneedle()
    {
        // Example: BoostNeedleMaxRot 110, turboPsi 7.5 of maxTurboPsi 15 gives 55 degrees, negated
        // on z below.
        BoostNeedleRotation = BoostNeedleMaxRot * CarControl.turboPsi / CarControl.maxTurboPsi;

        // The lerp factor is Time.deltaTime, so at 60 fps the needle closes about 1/60 of the
        // remaining angle per frame and eases toward the target.
        BoostNeedle.rotation = Quaternion.Lerp(BoostNeedle.rotation, Quaternion.Euler(BoostNeedle.transform.eulerAngles.x, BoostNeedle.transform.eulerAngles.y, -BoostNeedleRotation), Time.deltaTime);

    }

    void Geardigit()
    {
        if (Reversing)
        {
            GearDigit.text = "R";
        }
        else GearDigit.text = (CarControl.CurrentGear + 1).ToString();


    }

    void RPMdigit()
    {

        // N0 drops decimals and adds group separators, e.g. 6500.4 gives "6,500 RPM" in an English
        // culture.
        RPMDigit.text = CarControl.EngineRPM.ToString("N0") + " RPM";


    }

    void RPMneedle()
    {

        // Every frame with slip slows the needle and restarts the two-second hold.
        if (CarControl.DetectSlip() == true)
        {
            RPMslip = 20;
            StopNeedle = true;
            NeedleStopTime = 0;
        }

        if (StopNeedle)
        {
            NeedleStopTime += Time.deltaTime;
        }
      
        // Two seconds after the last slip the factor returns to 1 and the needle jumps to its
        // target.
        if (NeedleStopTime > 2)
        {
            RPMslip = 1;
            StopNeedle = false;          
        }
       

        // Example: 3000 of 6000 RPM with a 220 maximum gives 110 degrees; the clamp below keeps
        // the angle between 10 and 220.
        RPMNeedleRotation = RPMNeedleMaxRot * (CarControl.EngineRPM / CarControl.MaxEngineRPM);

        RPMNeedle.rotation = Quaternion.Lerp(RPMNeedle.rotation, Quaternion.Euler(RPMNeedle.transform.eulerAngles.x, RPMNeedle.transform.eulerAngles.y, -Mathf.Clamp(RPMNeedleRotation, 10, RPMNeedleMaxRot)), 1/RPMslip);
    }

    public void Throttle(float input)
    {
        ThrottleInput = input;

    }

    void InputControl()
    {
        // Steering returns to centre fast (5 × deltaTime, about 8% of the gap per frame at 60 fps)
        // but turns in slowly (deltaTime/2, under 1%).
        if(SteerInput == 0)CarControl.Vehiclecontroller.steerInput = Mathf.Lerp(CarControl.Vehiclecontroller.steerInput, SteerInput,5 * Time.deltaTime);
        else CarControl.Vehiclecontroller.steerInput = Mathf.Lerp(CarControl.Vehiclecontroller.steerInput, SteerInput, Time.deltaTime/2);

        // Near standstill with brake pressed and throttle not full, brake time builds up. Until it
        // passes two seconds this frame writes nothing to the controller.
        if(CarControl.SpeedMPH < 1 && BrakeInput >0 && ThrottleInput <1)
        {
            ReverseTime += Time.deltaTime;
          
            if (ReverseTime > 2)
            {
              
                Reversing = true;
                // Reverse forces first gear and sends the brake as negative throttle, e.g. brake 1
                // becomes throttle -1.
                CarControl.CurrentGear = 0;
                
                CarControl.Vehiclecontroller.brakeInput = 0;
                CarControl.Vehiclecontroller.throttleInput = -BrakeInput;
            }
          
            
        }
      else  if (CarControl.SpeedMPH < -1 && ThrottleInput > 0)
        {
            // When rolling backward faster than 1 MPH, throttle acts as a brake, and the return
            // skips the reverse reset below.
            CarControl.Vehiclecontroller.brakeInput = ThrottleInput;
            return;
        }
        else
        {
            CarControl.Vehiclecontroller.throttleInput = ThrottleInput;
        
            CarControl.Vehiclecontroller.brakeInput = BrakeInput;

            // Blow-off needs a turbo, boost above 8 psi, the throttle released and a count above
            // 1. The count only grows in whole steps, so both count tests need at least 2 counted
            // seconds. Flames also need RPM above 80% of maximum, e.g. 5600 of 7000.
            if (CarControl.isTurbo && CarControl.turboPsi > 8 && CarControl.Vehiclecontroller.throttleInput == 0 && ExhaustTime > 1)
            {
                CarControl.blowSound.Play();
                if (CarControl.EngineRPM > CarControl.MaxEngineRPM * 0.8f && ExhaustTime > 1.2f)
                {
                    CarControl.exhaust.BlowFlame();
                    CarControl.ExhaustFire.PlayDelayed(0.2f);
                }
                // Resetting the count makes the effect fire once per throttle release.
                ExhaustTime = 0;
                return;
            }
            else if (!CarControl.isTurbo && CarControl.EngineRPM > 6000 && CarControl.Vehiclecontroller.throttleInput == 0 && ExhaustTime > 1)
            {
                // Cars without a turbo get flames above 6000 RPM when the throttle is released.
                CarControl.exhaust.BlowFlame();
                CarControl.ExhaustFire.Play();
                ExhaustTime = 0;
                return;
            }
            
        }

        // Reversing ends only after moving forward above 1 MPH; the effect branches return before
        // reaching this.
        if(CarControl.SpeedMPH > 1)
        {
            ReverseTime = 0;
            Reversing = false;
        }

    }
    public void HandBrake(float input)
    {
        // Unlike the other inputs, the handbrake goes straight to the controller instead of being
        // stored.
        CarControl.Vehiclecontroller.handbrakeInput = input;
    }



    public void Brake(float input)
    {
        BrakeInput = input;
    }

    public void Steer(float input)
    {
        SteerInput = input;

     

    }

    public void Shift(float input)
    {
        // 1 shifts up; any other value shifts down.
        if (input == 1)
        {
            CarControl.ShiftUp();
        }
        else CarControl.DownShift();

     
    }


    void KeyInput()
    {

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {

            ThrottleInput = 1;

        }

        if (Input.GetKeyUp(KeyCode.UpArrow))
        {

           
            ThrottleInput = 0;
            
        }

        if (Input.GetKeyDown(KeyCode.DownArrow))
        {

            BrakeInput = 1;

        }

        if (Input.GetKeyUp(KeyCode.DownArrow))
        {


            BrakeInput = 0;
            

        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            SteerInput = -1;
        }

        if(Input.GetKeyUp(KeyCode.LeftArrow))
        {
            SteerInput = 0;
        }

        // GetKey sets 1 on every frame the key is held, so right wins over left while held.
        if (Input.GetKey(KeyCode.RightArrow))
        {
            SteerInput = 1;
        }

        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            SteerInput = 0;
        }

        // Q shifts up, E shifts down.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Shift(1);
        }

        if (Input.GetKeyDown(KeyCode.E)) Shift(0);
    }


}
