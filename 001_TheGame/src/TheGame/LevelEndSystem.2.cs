namespace TheGame
{
    public class LevelEndSystem : Pelnelin.Ecs.System
    {
    }
}
