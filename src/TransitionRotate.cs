using UnityEngine;

/// <summary>
/// Turns the object: eases its localEulerAngles between from and to.
/// </summary>
public class TransitionRotate : TransitionVector
{
    protected override Vector3 target
    {
        set
        {
            transform.localEulerAngles = value;
        }
    }
}
