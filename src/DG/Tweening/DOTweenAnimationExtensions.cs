/*
 * Adds a Component extension that checks with the is operator whether it is a T.
 */
using DG.Tweening;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        public static bool IsSameOrSubclassOf<T>(this UnityEngine.Component t)
        {
            return t is T;
        }
    }
}
