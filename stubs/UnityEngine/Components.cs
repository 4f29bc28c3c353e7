// Stands in for the Unity engine (not the real one): the engine's own components and assets.
using System.Collections.Generic;

namespace UnityEngine
{
    // No rotation or scale here: position is the parent's position plus localPosition.
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.Wake(gameObject);
            Engine.StopInactiveCoroutines();
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetAsLastSibling()
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Add(this);
            }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            // `localScale` and `localEulerAngles` are ignored here, where Unity's `TransformPoint`
            // applies both.
            return position + point;
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }
    }

    public class RectTransform : Transform
    {
    }

    public static class RectTransformUtility
    {
        // An overlay canvas: the screen point relative to the rect's position; the camera is not used.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Always true; Unity returns false when the point cannot be mapped onto the rect's
            // plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // Logs each sound it plays: "sound: {clip} on {object}" and " (muted)" when muted.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;

        /// <summary>
        /// Goes false only through `Stop`; in Unity it also goes false when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            Sound(clip);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Sound(oneShot);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        // A disabled source, one on an inactive object, or no clip: nothing plays.
        void Sound(AudioClip played)
        {
            if (played == null || !enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            isPlaying = true;
            Engine.Log("sound: " + played.name + " on " + gameObject.name + (mute ? " (muted)" : ""));
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>
        /// Only logs; Unity's `Animator` switches to the state.
        /// </summary>
        public void Play(string stateName)
        {
            Engine.Log("animate " + gameObject.name + ": " + stateName);
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Only logs; no particles are emitted.
        /// </summary>
        public void Play()
        {
            Engine.Log("particles: " + gameObject.name);
        }
    }
}
