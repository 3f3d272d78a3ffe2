// A plain stand-in for the Unity engine, not the engine: the scene's objects and the frame loop,
// which the host drives one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's own part: the scene and its frames.
    /// </summary>
    public static class Player
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int frameCount;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
            public int frame;
        }

        /// <summary>
        /// The scene's objects, in the order they were made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// Destroys every object of the scene and starts the clock, input and pending calls anew.
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
                obj.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            Time.time = 0;
            Input.SetMouseButton(false);
            Input.EndFrame();
            Input.mousePosition = Vector3.zero;
        }

        /// <summary>
        /// One frame: the clock advances; Start runs once on new behaviours, then Update on every
        /// enabled behaviour of an active object; then the invokes and coroutines that are due; then
        /// the frame's input is cleared.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b.gameObject.activeInHierarchy))
            {
                Call(behaviour, "Update");
            }
            foreach (Invocation invocation in invokes.Where(i => Time.time >= i.due).ToList())
            {
                invocation.due += invocation.rate;
                if (invocation.rate <= 0)
                {
                    invokes.Remove(invocation);
                }
                Call(invocation.target, invocation.method);
            }
            foreach (Routine routine in routines.Where(r => r.frame < frameCount && Time.time >= r.resumeAt).ToList())
            {
                routines.Remove(routine);
                if (routine.owner)
                {
                    Resume(routine);
                }
            }
            Input.EndFrame();
        }

        /// <summary>
        /// Runs a coroutine up to its next yield; a WaitForSeconds holds it until that time has
        /// passed, anything else until the next frame.
        /// </summary>
        internal static void Resume(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                LogException(e);
                return;
            }
            routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = frameCount;
            routines.Add(routine);
        }

        /// <summary>
        /// Calls a script's method by name, if it has one. What the method throws is logged and the
        /// frame goes on, as in the engine.
        /// </summary>
        internal static void Call(MonoBehaviour target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                info?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        private static void LogException(Exception e)
        {
            Debug.Log(e.GetType().Name + ": " + e.Message);
        }
    }
}
