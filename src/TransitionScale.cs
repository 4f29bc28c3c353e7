using UnityEngine;

/// <summary>
/// Scales the object: eases its localScale between from and to.
/// </summary>
public class TransitionScale : TransitionVector
{
    protected override Vector3 target
    {
        set
        {
            transform.localScale = value;
        }
    }
}
