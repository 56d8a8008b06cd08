// Stand-in for DOTween's public enums, delegates and option structs (DG.Tweening and its sub-namespaces), written from the game's calls.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }
    public enum UpdateType { Normal, Late, Fixed, Manual }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    [System.Flags]
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    public enum OrientType { None, ToPath, LookAtTransform, LookAtPosition }

    public struct NoOptions { }
    public struct FloatOptions { public bool snapping; }
    public struct VectorOptions { public AxisConstraint axisConstraint; public bool snapping; }
    public struct ColorOptions { public bool alphaOnly; }
    public struct StringOptions { public bool richTextEnabled; public ScrambleMode scrambleMode; public string scrambleChars; }

    public struct PathOptions
    {
        public PathMode mode;
        public OrientType orientType;
        public AxisConstraint lockPositionAxis, lockRotationAxis;
        public bool isClosedPath;
        public Vector3 lookAtPosition;
        public Transform lookAtTransform;
        public float lookAhead;
        public bool hasCustomForwardDirection;
        public Vector3 forward, up;
        public bool useLocalPosition;
    }
}
