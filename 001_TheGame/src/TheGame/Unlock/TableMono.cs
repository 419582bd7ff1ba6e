/*
 * When a table in a non-main scene awakes, it registers itself in the static tableLoadList; tables
 * in the main scene stay out of it.
 */
using Pelnelin.SelsaNex;
using System.Collections.Generic;
using UnityEngine;

namespace TheGame.Unlock
{
    public class TableMono : MonoBehaviour
    {
        /// <summary>
        /// This list is shared by every instance and is not cleared in this class.
        /// </summary>
        public static readonly List<TableMono> tableLoadList = new List<TableMono>();
        public GameObjectEntity[] gameObjectEntities;

        public int id;
        
        public bool mainScene;
        
        void Awake()
        {
            if (mainScene == false)
            {
                tableLoadList.Add(this);
            }
        }
    }
}
