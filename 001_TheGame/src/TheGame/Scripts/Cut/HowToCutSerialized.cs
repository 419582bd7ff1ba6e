/*
 * Builds a HowToCutComp whose pieces are entities, converting each serialized piece object into
 * the given world.
 */
using BelmeLia;
using Pelnelin.SelsaNex;
using UnityEngine;

namespace TheGame.Scripts.Cut
{
    public class HowToCutSerialized : SerializedComponent<HowToCutComp>
    {
        public GameObjectEntity[] pieces;

        #region ComponentConversion

        /// <summary>The pieces, objects under the whole ingredient, become entities handed on with the rest.</summary>
        public override object GetComponentData(Pelnelin.Ecs.World world)
        {
            var comp = serializedData;
            comp.pieces = new Pelnelin.Ecs.Entity[pieces.Length];
            for (var i = 0; i < pieces.Length; i++)
            {
                // Each piece is converted before its Entity is read; the pieces keep the order of
                // the serialized array.
                pieces[i].Convert(world);
                comp.pieces[i] = pieces[i].Entity;
            }
            return comp;
        }
        
        #endregion
    }
}
