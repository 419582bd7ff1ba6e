namespace Pelnelin.Ecs
{
    public class EntityDataList
    {
        public readonly DynamicArray<EntityData> items;
        public readonly DynamicArray<int> freeIndices;

        public void Free(int idx)
        {
        }
    }
}
