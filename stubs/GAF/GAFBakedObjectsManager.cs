// Stand-in for the GAF runtime's baked objects manager (GAF.Objects): a component with no behaviour here.
using UnityEngine;

namespace GAF.Objects
{
    public class GAFBakedObjectsManager : MonoBehaviour
    {
    }
}
