// Stand-ins for TextMeshPro (TMPro), Cinemachine, Odin (Sirenix), Hdg remote debug, the
// serializable-dictionary base and Umeng analytics. Plain: they keep the state the scripts set;
// the Umeng stand-in records the events it is given so that a run can read them back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : Behaviour
    {
        public string text = "";
    }

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        private static int stamp;
        internal int priorityStamp;
        public Transform Follow;
        public void MoveToTopOfPrioritySubqueue() => priorityStamp = ++stamp;
    }

    public class CinemachineBrain : MonoBehaviour
    {
        /// <summary>
        /// Picks the active, enabled camera that was most recently moved to the top of its
        /// subqueue, and has no Priority value; Cinemachine ranks cameras by Priority first and
        /// uses recency only to break ties.
        /// </summary>
        public CinemachineVirtualCamera ActiveVirtualCamera =>
            Engine.FindAll<CinemachineVirtualCamera>().Where(c => c.gameObject.activeInHierarchy && c.enabled).OrderByDescending(c => c.priorityStamp).FirstOrDefault();
    }
}

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ShowOdinSerializedPropertiesInInspectorAttribute : Attribute { }
}

namespace Hdg
{
    public static class RemoteDebugServer
    {
        public static void AddDontDestroyOnLoadObject(GameObject obj) { }
    }
}

[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue> { }

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> events = new List<string>();
        public static string appKey, channel;
        public static bool logEnabled;
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Analytics.appKey = appKey; channel = channelId; }
        public static void SetLogEnabled(bool value) => logEnabled = value;
        public static void Event(string eventId, string label) => events.Add(eventId + ":" + label);
        public static void onPause() => events.Add("onPause");
        public static void onResume() => events.Add("onResume");
        public static void onKillProcess() => events.Add("onKillProcess");
    }
}
