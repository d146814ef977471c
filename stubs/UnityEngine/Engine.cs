// Stand-in for the Unity engine's player loop, for the host (the example and the tests): it loads
// a scene that the host builds, runs frames of a given step and clears the scene. It is not the
// engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Coroutine> coroutines = new();
        private static readonly List<Object> destroyed = new();
        internal static bool loading;
        internal static bool endOfFrame;
        internal static int frame;
        internal static double now;

        /// <summary>
        /// Clears the scene, lets the host build the new one and set its fields, then wakes it.
        /// </summary>
        public static void Load(Action build)
        {
            Clear();
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            objects.ToList().ForEach(o => o.Wake());
        }

        /// <summary>
        /// Marks an object as an asset outside the scene, such as a prefab: it gets no calls.
        /// </summary>
        public static GameObject Asset(GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.isAsset = true;
            return gameObject;
        }

        public static void Clear()
        {
            objects.ForEach(o => o.MarkDestroyed());
            objects.Clear();
            coroutines.Clear();
            destroyed.Clear();
            DG.Tweening.Tween.all.Clear();
            frame = 0;
            now = 0;
            Time.deltaTime = 0;
            Application.isPlaying = false;
            Application.quitting = false;
        }

        public static bool HasQuit => Application.quitting;

        public static void Step(float deltaTime)
        {
            Application.isPlaying = true;
            Time.deltaTime = deltaTime;
            now += deltaTime;
            frame++;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // An object that an earlier Update deactivates gets no Update of its own.
            foreach (var behaviour in Behaviours().Where(b => b.started && b.gameObject.activeSelf))
                Call(behaviour, "Update");
            ResumeCoroutines();
            DG.Tweening.Tween.UpdateAll(deltaTime);
            endOfFrame = true;
            ResumeCoroutines();
            endOfFrame = false;
            foreach (var obj in destroyed.ToList())
            {
                obj.destroyed = true;
                if (obj is GameObject gameObject)
                {
                    objects.Remove(gameObject);
                    gameObject.MarkDestroyed();
                }
                else if (obj is Component component)
                    component.gameObject.components.Remove(component);
            }
            destroyed.Clear();
        }

        internal static void Destroy(Object obj) => destroyed.Add(obj);

        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour)
            {
                Call(component, "Awake");
                Call(component, "OnEnable");
            }
        }

        private static List<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeSelf && !o.destroyed).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        private static void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.ToList())
            {
                var owner = coroutine.owner.gameObject;
                if (owner.destroyed || !owner.activeSelf || coroutine.owner.destroyed)
                    coroutine.done = true;
                else if (!coroutine.done && coroutine.Ready(endOfFrame))
                    coroutine.Run();
            }
            coroutines.RemoveAll(c => c.done);
        }

        // An exception in one callback is logged, and the frame goes on.
        private static void Call(object target, string method)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                info?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
