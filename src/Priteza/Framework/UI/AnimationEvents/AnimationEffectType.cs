/*
 * Easing curves for animations: linear, cubic, sine, quadratic and back variants.
 */
namespace Priteza.Framework.UI.AnimationEvents
{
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
