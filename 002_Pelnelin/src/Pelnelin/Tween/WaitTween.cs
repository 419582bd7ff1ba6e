/*
 * A stateless tween that Instance hands out as one shared instance.
 */
namespace Pelnelin.Tween
{
    public class WaitTween : ITween {
        private static WaitTween waitTween = new WaitTween();

        public static WaitTween Instance() {
            return waitTween;
        }
    }
}
