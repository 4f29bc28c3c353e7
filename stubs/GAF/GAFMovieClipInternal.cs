// Stand-in for the GAF runtime's movie clip base (GAFInternal.Core): goes to a frame and applies its object states.
using System;
using System.Collections.Generic;
using UnityEngine;
using GAFInternal.Assets;
using GAFInternal.Data;
using GAFInternal.Objects;

namespace GAFInternal.Core
{
    [Serializable]
    public class GAFMovieClipSettings
    {
        public bool cacheStates;
        public float pixelsPerUnit = 100f;
        public float scale = 1f;
        public Vector2 pivotOffset;
    }

    public class GAFMovieClipInternal<TManager> : MonoBehaviour where TManager : Component
    {
        public GAFMovieClipSettings settings = new GAFMovieClipSettings();
        public GAFAnimationAssetInternal asset;

        protected virtual void setState(ref GAFObjectStateData state, Dictionary<uint, IGAFObject> objects)
        {
        }

        /// <summary>
        /// Applies only the one frame's states and starts no playback, where GAF's `gotoAndPlay`
        /// plays on from that frame.
        /// </summary>
        public void gotoAndPlay(uint frameNumber)
        {
            Engine.log.Add("clip " + gameObject.name + ": frame " + frameNumber);
            GAFObjectStateData[] states;
            if (asset == null || !asset.frames.TryGetValue(frameNumber, out states))
            {
                return;
            }
            for (int i = 0; i < states.Length; ++i)
            {
                if (asset.objects.ContainsKey(states[i].id))
                {
                    setState(ref states[i], asset.objects);
                }
            }
        }
    }
}
