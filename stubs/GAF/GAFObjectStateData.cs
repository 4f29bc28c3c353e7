// Stand-in for the GAF runtime's object state data (GAFInternal.Data): one object's state in one frame.
using UnityEngine;

namespace GAFInternal.Data
{
    public class GAFObjectStateData
    {
        public uint id;
        public float a = 1f;
        public float b;
        public float c;
        public float d = 1f;
        public Vector2 localPosition;
        public Vector3[] vertices;
    }
}
