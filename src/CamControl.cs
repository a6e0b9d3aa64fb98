/*
 * CamControl holds a camera mode and a VehicleCameraController, which each frame moves its camera
 * to target plus Offset and turns it toward target.
 */
using UnityEngine;

public class CamControl : MonoBehaviour
{
    public enum Camtype { GarageView, RaceView }
    public Camtype camtype;
    public VehicleCameraController vehicleCamercaController;
}

public class VehicleCameraController : MonoBehaviour
{
    public Transform target;
    public Vector3 Offset = new Vector3(0, 3, -7);

    void Update()
    {
        transform.position = target.position + Offset;
        transform.LookAt(target);
    }
}
