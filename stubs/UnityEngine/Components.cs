// Stand-in for the Unity engine's built-in components and assets (Rigidbody, colliders, Camera,
// Light, AudioSource, ParticleSystem, Animator, Sprite) and the UI, EventSystems, Audio, Networking,
// Addressables and other engine namespaces the scripts use. Plain: each keeps the state that the
// scripts set so that a run can read it back. No rendering, audio output or collision.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public float mass = 1f;
        private Vector3 acceleration;

        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange) velocity += force;
            else if (mode == ForceMode.Impulse) velocity += force / mass;
            else if (mode == ForceMode.Acceleration) acceleration += force;
            else acceleration += force / mass;
        }

        public void MoveRotation(Quaternion rot) => transform.rotation = rot;

        /// <summary>
        /// There is no gravity, drag or collision here; Unity applies gravity to any non-kinematic
        /// body with useGravity on, which is the default.
        /// </summary>
        internal void Step(float dt)
        {
            if (isKinematic) { acceleration = Vector3.zero; return; }
            velocity += acceleration * dt;
            acceleration = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        /// <summary>
        /// Defaults to true in this stub, unlike Unity, where a new collider stays solid until
        /// isTrigger is set.
        /// </summary>
        public bool isTrigger = true;
        public bool enabled = true;
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.FindAll<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.gameObject.activeInHierarchy && c.enabled);
        /// <summary>
        /// pos is ignored, and the ray always points along world forward from the camera; Unity
        /// aims the ray through that screen point along the camera's view.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, Vector3.forward);
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        public float minDistance = 1f, maxDistance = 500f, spatialBlend;
        public AudioRolloffMode rolloffMode;
        public Audio.AudioMixerGroup outputAudioMixerGroup;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets the flag; Unity also clears isPlaying when a non-looping clip reaches its end.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public override string ToString() => string.Join(",", bools.Select(b => b.Key + "=" + b.Value));
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// rect and pivot are ignored; Unity cuts the sprite from that area of the texture, placed
        /// around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }

        /// <summary>
        /// inset is ignored and only the size is stored; Unity also places the rect that far in
        /// from the parent edge.
        /// </summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            if (edge == Edge.Left || edge == Edge.Right) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour { }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public static bool pointerOverUI;
        private void OnEnable() => current = this;
        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
    public class AudioMixerGroup : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Application.LoadLevel(name);
    }
}

namespace UnityEngine.UIElements
{
    public class VisualElement { }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data;
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture(bool readable) { }

        public Texture2D texture
        {
            get
            {
                bool png = data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
                int Read(int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
                return new Texture2D(png ? Read(16) : 8, png ? Read(20) : 8) { name = "avatar" };
            }
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        private string url;
        public DownloadHandler downloadHandler;
        public string error { get; private set; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        /// <summary>
        /// Only local files are read, synchronously, and the operation is done at once; Unity also
        /// fetches http addresses and finishes on a later frame.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var path = url.StartsWith("file://") ? new Uri(url).LocalPath : url;
            if (File.Exists(path)) downloadHandler.data = File.ReadAllBytes(path);
            else error = "Cannot connect to destination host";
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        public void Dispose() => downloadHandler = null;
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public class AsyncOperationHandle<TObject>
    {
        public event Action<AsyncOperationHandle<TObject>> Completed;
        internal void Complete() => Completed?.Invoke(this);
    }
}

namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;

    public static class Addressables
    {
        private static readonly Dictionary<string, List<object>> labels = new Dictionary<string, List<object>>();

        public static void Register(string label, object asset)
        {
            if (!labels.ContainsKey(label)) labels[label] = new List<object>();
            labels[label].Add(asset);
        }

        public static AsyncOperationHandle<IList<T>> LoadAssetsAsync<T>(object key, Action<T> callback)
        {
            var handle = new AsyncOperationHandle<IList<T>>();
            void Finish()
            {
                Engine.EveryFrame -= Finish;
                // An unregistered label gives an empty list and a normal completion; Addressables
                // reports an unknown key as a failed operation instead.
                var assets = labels.TryGetValue(key.ToString(), out var list) ? list.OfType<T>().ToList() : new List<T>();
                foreach (var a in assets) callback(a);
                handle.Complete();
            }
            Engine.EveryFrame += Finish;
            return handle;
        }
    }
}
