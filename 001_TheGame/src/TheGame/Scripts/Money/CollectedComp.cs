using Pelnelin.Ecs;
using ZenreLin.Utils;
using UnityEngine;

namespace TheGame.Scripts.Money
{          
    
    /// <summary>
    /// startPos and midPos are the points of the collected money's path,
    /// driven by timer.
    /// </summary>
    public struct CollectedComp: IComponent
    {
        public Vector3 startPos;
        public Vector3 midPos;

        public Timer timer;
    }      
    
}
