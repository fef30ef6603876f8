// Stand-in for Pixelplacement's tween library as the game ships it: a tween sets its end value at once
// and is recorded; no start or complete callback is ever called.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pixelplacement
{
    public class TweenBase
    {
        public int targetInstanceID;
    }

    public static class Tween
    {
        public enum LoopType
        {
            None,
            Loop,
            PingPong
        }

        public static readonly List<TweenBase> activeTweens = new List<TweenBase>();

        /// <summary>
        /// These curves have no keys in this stub, unlike the library's easing curves.
        /// </summary>
        public static AnimationCurve EaseIn { get; } = new AnimationCurve();

        public static AnimationCurve EaseInOut { get; } = new AnimationCurve();

        private static TweenBase Record(UnityEngine.Object target)
        {
            TweenBase tween = new TweenBase { targetInstanceID = target.GetInstanceID() };
            activeTweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// In this stub duration, delay, easing and loop are ignored, unlike the library, which
        /// moves the value there over time.
        /// </summary>
        public static TweenBase Position(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            target.position = endValue;
            return Record(target);
        }

        public static TweenBase LocalScale(Transform target, Vector3 endValue, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            target.localScale = endValue;
            return Record(target);
        }

        public static TweenBase ShaderColor(Material target, string propertyName, Color endValue, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            target.SetColor(propertyName, endValue);
            return Record(target);
        }

        public static void Stop(int targetInstanceID)
        {
            activeTweens.RemoveAll(t => t.targetInstanceID == targetInstanceID);
        }
    }
}
