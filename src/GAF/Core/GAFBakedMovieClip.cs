/*
 * Caches where each object's four corner vertices end up for one baked animation state, so they
 * need not be recomputed later. It builds a 2D affine matrix from the state's a, b, c and d terms
 * and its position, then applies it to the object's initial vertices. When state caching is off,
 * the vertex cache is cleared.
 */
using UnityEngine;
using System.Collections.Generic;
using GAF.Objects;
using GAFInternal.Core;
using GAFInternal.Objects;
using GAFInternal.Data;

namespace GAF.Core
{
#region GAFMovieClip
    [AddComponentMenu("GAF/GAFBakedMovieClip")]
    [ExecuteInEditMode]
    [RequireComponent(typeof(GAFBakedObjectsManager))]
    public class GAFBakedMovieClip : GAFMovieClipInternal<GAFBakedObjectsManager>
    {
        protected override void setState(ref GAFObjectStateData _State, Dictionary<uint, IGAFObject> _Objects)
        {
            if (settings.cacheStates)
            {
                // The array has four slots, so the object's initialVertices must hold at most four
                // points for the loop below.
                _State.vertices = new Vector3[4];
                // Divisor that turns local positions into world units: with pixelsPerUnit 100 and
                // scale 1 it is 100, so a localPosition.x of 250 becomes 2.5 before the offsets
                // are added.
                float scale = settings.pixelsPerUnit / settings.scale;
                Matrix4x4 matrix = Matrix4x4.identity;
                matrix[0, 0] = _State.a; matrix[0, 1] = _State.c;
                matrix[1, 0] = _State.b; matrix[1, 1] = _State.d;
                matrix[0, 3] = _State.localPosition.x / scale + _Objects[_State.id].impl.serializedProperties.offset.x + settings.pivotOffset.x; 
                // Y is negated, which flips the vertical axis, while the object offset and the
                // pivot offset are added unflipped.
                matrix[1, 3] = -_State.localPosition.y / scale + _Objects[_State.id].impl.serializedProperties.offset.y + settings.pivotOffset.y;

                matrix[2, 3] = 0;

                IGAFObjectImpl impl = _Objects[_State.id].impl;
                for (int i = 0; i < impl.initialVertices.Length; ++i)
                {
                    _State.vertices[i] = matrix.MultiplyPoint3x4(impl.initialVertices[i]);
                }
            }
            else
                _State.vertices = null;
        }
    }
    #endregion
}
