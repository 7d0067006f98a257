/*
 * Moves the object back and forth between set bounds every frame. moveType picks horizontal
 * (Type1), diagonal (Type2) or vertical (Type3) motion, and the Is_End flags pick the direction.
 * The checks at the end of LateUpdate flip those flags once the position passes MinX/MaxX or
 * MinY/MaxY. FlipX and FlipY only change which way the object heads first.
 */
using UnityEngine;

public class ModelsMovement : MonoBehaviour
{
    public MoveType moveType;
    public bool FlipX, FlipY;
    public float Speed;

    [Header("X Values")]
    public float MinX;
    public float MaxX;

    [Header("Y Values")]
    public float MinY;
    public float MaxY;

    /// <summary>
    /// Both flags start false, and their meaning depends on FlipX/FlipY: with FlipX off, false
    /// means heading left and true means heading right.
    /// </summary>
    private bool Is_EndX;
    private bool Is_EndY;


    void LateUpdate()
    {
        if (moveType == MoveType.Type1)
        {
            if (FlipX)
            {
                if (Is_EndX)
                {
                    Move_Left();
                }
                else
                {
                    Move_Right();
                }
            }
            else
            {
                if (Is_EndX)
                {
                    Move_Right();
                }
                else
                {
                    Move_Left();
                }
            }
        }

        // Type2 takes its vertical direction from Is_EndX as well, so it goes down while heading
        // one way and up while heading back; MinY and MaxY never turn it.
        if (moveType == MoveType.Type2)
        {
            if (FlipX)
            {
                if (Is_EndX)
                {
                    Move_Left();
                    Move_Up();
                }
                else
                {
                    Move_Right();
                    Move_Down();
                }
            }
            else
            {
                if (Is_EndX)
                {
                    Move_Right();
                    Move_Up();
                }
                else
                {
                    Move_Left();
                    Move_Down();
                }
            }
        }

        if (moveType == MoveType.Type3)
        {
            if (FlipY)
            {
                if (Is_EndY)
                {
                    Move_Down();
                }
                else
                {
                    Move_Up();
                }
            }
            else
            {
                if (Is_EndY)
                {
                    Move_Up();
                }
                else
                {
                    Move_Down();
                }
            }
        }


        // Both axes are checked every frame whatever the moveType. A flag only changes once the
        // position is already past a bound, so the object overshoots by up to one step; with Speed
        // 2 at 0.02 s per frame that is 0.04 units. With FlipX off, passing MinX sets true (move
        // right) and passing MaxX sets false (move left).
        if (FlipX)
        {
            if (transform.position.x < MinX)
            {
                Is_EndX = false;
            }

            if (transform.position.x > MaxX)
            {
                Is_EndX = true;
            }
        }
        else

        {
            if (transform.position.x < MinX)
            {
                Is_EndX = true;
            }

            if (transform.position.x > MaxX)
            {
                Is_EndX = false;
            }
        }

        if (FlipY)
        {
            if (transform.position.y < MinY)
            {
                Is_EndY = false;
            }

            if (transform.position.y > MaxY)
            {
                Is_EndY = true;
            }
        }
        else
        {
            if (transform.position.y < MinY)
            {
                Is_EndY = true;
            }

            if (transform.position.y > MaxY)
            {
                Is_EndY = false;
            }
        }
    }

    /// <summary>
    /// Each step is Speed units per second, scaled by frame time so the rate does not depend on
    /// frame rate.
    /// </summary>
    public void Move_Right()
    {
        transform.position += Vector3.right * Time.deltaTime * Speed;
    }

    public void Move_Left()
    {
        transform.position += Vector3.left * Time.deltaTime * Speed;
    }

    public void Move_Up()
    {
        transform.position += Vector3.up * Time.deltaTime * Speed;
    }

    public void Move_Down()
    {
        transform.position += Vector3.down * Time.deltaTime * Speed;
    }
}
