// Stand-in for Unity's player loop: the one static world of objects and the frame that the host runs.
// A frame: device answers queued for it, Start, Update, due Invokes and coroutines, tweens, LateUpdate,
// OnGUI, end-of-frame coroutines, then the deferred Destroy calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal struct Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        internal static readonly List<Invocation> s_invokes = new List<Invocation>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<Object> s_toDestroy = new List<Object>();
        static List<Action> s_nextFrame = new List<Action>();
        internal static readonly List<Action> s_updaters = new List<Action>();
        internal static readonly List<Action> s_resets = new List<Action>();

        const float FrameTime = 1f / 60f;
        internal static int frameCount { get; private set; }

        /// <summary>Runs an action at the start of the next frame, as a device's answer arrives.</summary>
        public static void NextFrame(Action action) { s_nextFrame.Add(action); }

        /// <summary>Every object that is not destroyed, in creation order.</summary>
        public static IReadOnlyList<GameObject> objects { get { return s_objects; } }

        /// <summary>Destroys the world and clears the engine's and the stand-ins' state, for a fresh load.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_objects.ToArray())
                if (go && go.transform.parent == null) Object.DestroyImmediate(go);
            s_objects.Clear();
            s_behaviours.Clear();
            s_invokes.Clear();
            s_coroutines.Clear();
            s_toDestroy.Clear();
            s_nextFrame.Clear();
            foreach (Action reset in s_resets) reset();
            frameCount = 0;
            Time.Reset();
            Application.Reset();
        }

        public static void RunFrame()
        {
            frameCount++;
            Time.Advance(FrameTime);
            Input.BeginFrame();
            List<Action> answers = s_nextFrame;
            s_nextFrame = new List<Action>();
            foreach (Action a in answers) a();

            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb.m_started && Runs(mb))
                {
                    mb.m_started = true;
                    Messages.Send(mb, "Start");
                }
            }
            SendToRunning("Update");
            RunInvokes();
            foreach (Coroutine c in s_coroutines.ToArray())
                if (!c.endOfFrame && c.frame < frameCount && Time.time >= c.resumeAt) Resume(c);
            foreach (Action update in s_updaters.ToArray()) update();
            SendToRunning("LateUpdate");
            SendToRunning("OnGUI");
            foreach (Coroutine c in s_coroutines.ToArray())
                if (c.endOfFrame) Resume(c);
            s_coroutines.RemoveAll(c => c.done);
            foreach (Object o in s_toDestroy.ToArray()) Object.DestroyImmediate(o);
            s_toDestroy.Clear();
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
            Input.EndFrame();
        }

        /// <summary>Sends a message such as OnApplicationFocus to every behaviour of every active object.</summary>
        public static void Broadcast(string message, object value = null)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb && mb.gameObject.activeInHierarchy) Messages.Send(mb, message, value);
        }

        static bool Runs(MonoBehaviour mb)
        {
            return mb && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void SendToRunning(string message)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
                if (mb.m_started && Runs(mb)) Messages.Send(mb, message);
        }

        static void RunInvokes()
        {
            Invocation[] due = s_invokes.FindAll(i => i.at <= Time.time).ToArray();
            s_invokes.RemoveAll(i => i.at <= Time.time);
            foreach (Invocation i in due)
            {
                if (!i.owner) continue;
                if (!Messages.Send(i.owner, i.method))
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        static void Resume(Coroutine c)
        {
            if (c.done) return;
            if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            c.Step();
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && go.activeInHierarchy && mb) mb.Activate();
            foreach (Transform child in go.transform)
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                mb.Deactivate();
                foreach (Coroutine co in s_coroutines) if (co.owner == mb) co.done = true;
            }
            foreach (Transform child in go.transform)
                if (child.gameObject.m_activeSelf) Deactivate(child.gameObject);
        }
    }
}
