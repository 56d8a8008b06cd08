// Stand-in for DOTween Pro's DOTweenPath component: a path's settings and waypoints; with autoPlay it runs its own path tween from Start.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenPath : MonoBehaviour
    {
        public float delay;
        public float duration = 1f;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public string id = "";
        public LoopType loopType = LoopType.Restart;
        public OrientType orientType = OrientType.None;
        public Transform lookAtTransform;
        public Vector3 lookAtPosition;
        public float lookAhead = 0.01f;
        public bool autoPlay = true;
        public bool autoKill = true;
        public bool relative;
        public bool isLocal;
        public bool isClosedPath;
        public int pathResolution = 10;
        public PathMode pathMode = PathMode.Full3D;
        public AxisConstraint lockRotation = AxisConstraint.None;
        public bool isSpeedBased;
        public PathType pathType = PathType.Linear;
        public List<Vector3> wps = new List<Vector3>();
        public Vector3 forwardDirection = new Vector3(0f, 0f, 1f);
        public Vector3 upDirection = new Vector3(0f, 1f, 0f);

        [System.NonSerialized]
        public Tween tween;

        void Start()
        {
            if (wps == null || wps.Count == 0) return;
            BuildTween();
            if (!autoPlay) tween.Pause();
        }

        TweenerCore<Vector3, Path, PathOptions> BuildTween()
        {
            TweenerCore<Vector3, Path, PathOptions> t = isLocal
                ? transform.DOLocalPath(wps.ToArray(), duration, pathType, pathMode, pathResolution)
                : transform.DOPath(wps.ToArray(), duration, pathType, pathMode, pathResolution);
            t.SetOptions(isClosedPath, AxisConstraint.None, lockRotation)
             .SetDelay(delay).SetLoops(loops, loopType).SetAutoKill(autoKill).SetEase(easeType)
             .SetSpeedBased(isSpeedBased).SetRelative(relative);
            if (!string.IsNullOrEmpty(id)) t.SetId(id);
            switch (orientType)
            {
                case OrientType.ToPath: t.SetLookAt(lookAhead, forwardDirection, upDirection); break;
                case OrientType.LookAtTransform: t.SetLookAt(lookAtTransform, forwardDirection, upDirection); break;
                case OrientType.LookAtPosition: t.SetLookAt(lookAtPosition, forwardDirection, upDirection); break;
            }
            tween = t;
            return t;
        }

        public void DOPlay() { if (tween != null) tween.Play(); }
        public void DOPause() { if (tween != null) tween.Pause(); }
        public void DOTogglePause() { if (tween != null) tween.TogglePause(); }
        public void DORewind() { if (tween != null) tween.Rewind(); }
        public void DOComplete() { if (tween != null) tween.Complete(); }
        public void DOKill() { if (tween != null) tween.Kill(); }
        public void DOPlayForward() { if (tween != null) tween.PlayForward(); }
        public void DOPlayBackwards() { if (tween != null) tween.PlayBackwards(); }

        /// <summary>
        /// The fromHere argument is ignored in this stub. In DOTween Pro, passing true rebuilds the
        /// path from the object's current position before restarting.
        /// </summary>
        public void DORestart(bool fromHere = false)
        {
            if (tween == null || !tween.IsActive())
            {
                if (wps == null || wps.Count == 0) return;
                BuildTween();
                return;
            }
            tween.Restart();
        }

    }
}
