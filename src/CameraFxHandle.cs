/*
 * Turns the battle camera, this object, toward one fighter's side.
 */
using UnityEngine;

public class CameraFxHandle : SingletonMono<CameraFxHandle>
{
    private const float SideAngle = 15f;

    public void ShowP1()
    {
        transform.rotation = Quaternion.Euler(0f, -SideAngle, 0f);
    }

    public void ShowP2()
    {
        transform.rotation = Quaternion.Euler(0f, SideAngle, 0f);
    }
}
