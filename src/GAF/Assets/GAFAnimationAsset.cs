/*
 * Serializable public subclasses that expose the internal animation asset and texture resource
 * types unchanged.
 */
using UnityEngine;
using GAFInternal.Assets;

namespace GAF.Assets
{
	[System.Serializable]
	public class GAFAnimationAsset : GAFAnimationAssetInternal
	{
	}

	[System.Serializable]
	public class GAFTexturesResource : GAFTexturesResourceInternal
	{
	}
}
