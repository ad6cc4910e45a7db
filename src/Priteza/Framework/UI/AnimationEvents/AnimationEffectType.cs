namespace Priteza.Framework.UI.AnimationEvents
{
    /// <summary>How an animation eases its progress (the curves of CameraAnimations.Easing).</summary>
    public enum AnimationEffectType
    {
        Linear,
        EaseInCubic,
        EaseOutCubic,
        EaseOutSine,
        EaseInOutCubic,
        EaseInOutQuad,
        EaseInOutBack
    }
}
