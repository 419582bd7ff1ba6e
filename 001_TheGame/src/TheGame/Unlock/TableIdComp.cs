
/*
 * ECS component that gives an entity one integer id.
 */
namespace TheGame.Unlock{
public struct TableIdComp:Pelnelin.Ecs.IComponent{
    public int id;
}
}
