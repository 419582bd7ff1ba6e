using Pelnelin.Ecs;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Scripts.Money
{          
    
    /// <summary>
    /// Internal to this assembly; startPos and midPos are the points of the collected money's path,
    /// driven by timer.
    /// </summary>
    internal struct CollectedComp: IComponent
    {
        public Vector3 startPos;
        public Vector3 midPos;

        public Timer timer;
    }      
    
}
