using BelmeLia;
using Pelnelin.SelsaNex;
using UnityEngine;

namespace TheGame.Scripts.Cut
{
    /// <summary>
    /// Inspector data for the pieces an ingredient is cut into.
    /// </summary>
    public class HowToCutSerialized : SerializedComponent<HowToCutComp>
    {
        /// <summary>
        /// Piece entities, set in the editor.
        /// </summary>
        public GameObjectEntity[] pieces;

        #region ComponentConversion

        public override object GetComponentData(Pelnelin.Ecs.World world)
        {
            return null;
        }
        
        #endregion
    }
}
