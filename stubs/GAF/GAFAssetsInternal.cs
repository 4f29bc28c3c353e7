// Stand-in for the GAF runtime's asset bases (GAFInternal.Assets): a clip's objects and its frames of object states.
using System.Collections.Generic;
using GAFInternal.Data;
using GAFInternal.Objects;

namespace GAFInternal.Assets
{
    public class GAFAnimationAssetInternal
    {
        // Blank by default: no objects, no frames.
        public Dictionary<uint, IGAFObject> objects = new Dictionary<uint, IGAFObject>();
        public Dictionary<uint, GAFObjectStateData[]> frames = new Dictionary<uint, GAFObjectStateData[]>();
    }

    public class GAFTexturesResourceInternal
    {
    }
}
