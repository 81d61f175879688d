// Stand-in for the car camera asset's RCC_Camera: keeps the car it follows and its camera mode.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public const int cameraModes = 3;
    public GameObject playerCar;
    public int cameraMode;

    public void SetPlayerCar(GameObject player) { playerCar = player; }

    /// <summary>Steps to the next camera mode, round.</summary>
    public void ChangeCamera() { cameraMode = (cameraMode + 1) % cameraModes; }
}
