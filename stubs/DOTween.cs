// Stand-in for DOTween: sequences of intervals and callbacks, played with the frames' time by Engine.Frame.
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal object id;
    }

    public class Sequence : Tween
    {
        internal readonly List<float> intervals = new List<float>();
        internal readonly List<TweenCallback> callbacks = new List<TweenCallback>();
        internal float waited;
    }

    public static class DOTween
    {
        static readonly List<Sequence> running = new List<Sequence>();

        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            running.Add(s);
            return s;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            // The complete argument is ignored. DOTween runs a tween to its end before killing it
            // when complete is true, while here the remaining steps are just dropped.
            return running.RemoveAll(x => Equals(x.id, targetOrId));
        }

        internal static void Clear()
        {
            running.Clear();
        }

        // runs each step whose time has come
        internal static void Step(float deltaTime)
        {
            foreach (Sequence s in running.ToArray())
            {
                s.waited += deltaTime;
                while (0 < s.intervals.Count && running.Contains(s))
                {
                    if (s.intervals[0] > s.waited)
                    {
                        break;
                    }
                    s.waited -= s.intervals[0];
                    s.intervals.RemoveAt(0);
                    TweenCallback call = s.callbacks[0];
                    s.callbacks.RemoveAt(0);
                    if (call != null)
                    {
                        call();
                    }
                }
                if (s.intervals.Count == 0)
                {
                    running.Remove(s);
                }
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            s.intervals.Add(interval);
            s.callbacks.Add(null);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.intervals.Add(0);
            s.callbacks.Add(callback);
            return s;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            t.id = objectId;
            return t;
        }
    }
}
