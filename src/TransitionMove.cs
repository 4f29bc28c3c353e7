using UnityEngine;

/// <summary>
/// Moves the object: eases its localPosition between from and to.
/// </summary>
public class TransitionMove : TransitionVector
{
    protected override Vector3 target
    {
        set
        {
            transform.localPosition = value;
        }
    }
}
