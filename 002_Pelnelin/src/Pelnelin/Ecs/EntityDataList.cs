namespace Pelnelin.Ecs
{
    public class EntityDataList
    {
        public readonly DynamicArray<EntityData> items = new DynamicArray<EntityData>(64);
        public readonly DynamicArray<int> freeIndices = new DynamicArray<int>();

        /// <summary>The index can be taken again; entities still holding it no longer match (new generation).</summary>
        public void Free(int idx)
        {
            items[idx].generation++;
            items[idx].alive = false;
            freeIndices.Add(idx);
        }
    }
}
