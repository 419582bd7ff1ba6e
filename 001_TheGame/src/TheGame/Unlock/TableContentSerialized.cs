/*
 * Builds a TableContentComp from the inspector. The scene name comes from levelScene, while the
 * line renderer, tilt and sign come from serializedData; the other fields keep their defaults.
 */
using Pelnelin.SelsaNex;
using Pelnelin.Ecs;
using BelmeLia;

namespace TheGame.Unlock
{
    public class TableContentSerialized : SerializedComponent<TableContentComp>
    {
        public LevelScene levelScene;

        public override object GetComponentData(World world)
        {
            return new TableContentComp()
            {
                sceneName = levelScene,
                lineRenderer = serializedData.lineRenderer,
                tilt = serializedData.tilt,
                sign = serializedData.sign
            };
        }
    }
}
