// Stand-in for the GAF runtime's animation objects (GAFInternal.Objects), with a plain implementation of each.
using UnityEngine;

namespace GAFInternal.Objects
{
    public interface IGAFObject
    {
        IGAFObjectImpl impl { get; }
    }

    public interface IGAFObjectImpl
    {
        GAFObjectProperties serializedProperties { get; }
        Vector3[] initialVertices { get; }
    }

    public class GAFObjectProperties
    {
        public Vector2 offset;
    }

    public class GAFObject : IGAFObject
    {
        public IGAFObjectImpl impl { get; set; } = new GAFObjectImpl();
    }

    public class GAFObjectImpl : IGAFObjectImpl
    {
        public GAFObjectProperties serializedProperties { get; set; } = new GAFObjectProperties();
        public Vector3[] initialVertices { get; set; } = new Vector3[0];
    }
}
