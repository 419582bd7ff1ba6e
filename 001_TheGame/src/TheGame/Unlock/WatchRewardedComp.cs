
/*
 * ECS component holding one State value, which defaults to Show, the zero member.
 */
namespace TheGame.Unlock{
public struct WatchRewardedComp:Pelnelin.Ecs.IComponent{
    public State state;

    public enum State{Show,Waiting,Watched,Closed}
}
}
