/*
 * Drives a vehicle back and forth along x between MinX and MaxX, turning both wheels in step with
 * its direction. IS_End selects the return leg: with Flip off the vehicle first moves left and
 * turns back below MinX, and with Flip on it first moves right and turns back above MaxX. Bounds
 * are checked after the move, so the vehicle can pass a bound by up to one frame's step before
 * turning.
 */
using UnityEngine;

public class GariMovement : MonoBehaviour
{
    public bool Flip;
    public float Speed;
    public float SpeedRotate;
    public float MinX;
    public float MaxX;
    public GameObject Wheel1;
    public GameObject Wheel2;
    bool IS_End;
    void Start()
    {
        
    }
    void LateUpdate()
    {
        if (Flip)
        {
            if (IS_End)
            {
                // Moving left turns the wheels about +z and moving right turns them about -z, so
                // they roll with the motion; at Speed 2 and 60 frames per second each step is
                // about 0.033 units.
                transform.position += Vector3.left * Time.deltaTime * Speed;
                Wheel1.transform.Rotate(Vector3.forward * Time.deltaTime * SpeedRotate);
                Wheel2.transform.Rotate(Vector3.forward * Time.deltaTime * SpeedRotate);
            }
            else
            {
                transform.position += Vector3.right * Time.deltaTime * Speed;
                Wheel1.transform.Rotate(Vector3.back * Time.deltaTime * SpeedRotate);
                Wheel2.transform.Rotate(Vector3.back * Time.deltaTime * SpeedRotate);
            }
        }
        else
        {
            if (IS_End)
            {
                transform.position += Vector3.right * Time.deltaTime * Speed;
                Wheel1.transform.Rotate(Vector3.back * Time.deltaTime * SpeedRotate);
                Wheel2.transform.Rotate(Vector3.back * Time.deltaTime * SpeedRotate);
            }
            else
            {
                transform.position += Vector3.left * Time.deltaTime * Speed;
                Wheel1.transform.Rotate(Vector3.forward * Time.deltaTime * SpeedRotate);
                Wheel2.transform.Rotate(Vector3.forward * Time.deltaTime * SpeedRotate);
            }
        }


        if (Flip)
        {
            // With Flip on, passing MaxX starts the leftward return leg and dropping below MinX
            // resumes the rightward leg.
            if(transform.position.x < MinX)
            {
                IS_End = false;
            }
            if (transform.position.x > MaxX)
            {
                IS_End = true;
                
            }
        }
        else
        {
            // With Flip off, dropping below MinX starts the rightward return leg and passing MaxX
            // resumes the leftward leg.
            if (transform.position.x < MinX)
            {
                IS_End = true;
                
            }
            if (transform.position.x > MaxX)
            {
                IS_End = false;
            }
        }
    }
}
