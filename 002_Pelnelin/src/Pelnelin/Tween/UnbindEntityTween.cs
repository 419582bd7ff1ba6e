namespace Pelnelin.Tween
{
    /// <summary>
    /// Holds no state, so a single shared instance is handed out to every caller.
    /// </summary>
    public class UnbindEntityTween : ITween,ICallbackTween{
        private readonly static UnbindEntityTween t = new UnbindEntityTween();

        public static UnbindEntityTween Instance()
        {
            return t;
        }

        /// <summary>
        /// Runs when the tween finishes and unbinds the entity from its GameObject.
        /// </summary>
        public void OnComplete(Ecs.Entity entity)
        {
            entity.world.BindEntity(entity, false);
        }
    }
}
