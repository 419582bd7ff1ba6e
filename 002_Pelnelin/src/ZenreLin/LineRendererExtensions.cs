using System.Collections.Generic;
using UnityEngine;

namespace ZenreLin
{
    public static class LineRendererExtensions
    {
        public static void DalSetColor(this LineRenderer lineRenderer, Color color)
        {
            
        }
        
        /// <summary>
        /// The overload above takes a single colour for both ends.
        /// </summary>
        public static void DalSetColor(this LineRenderer lineRenderer, Color startColor,Color endColor)
        {
            
        }
        
        public static void DalSetPositions(this LineRenderer lineRenderer, IList<Vector3> positions)
        {
            
        }

        /// <summary>
        /// stepLength sets the spacing of sampled points along the path.
        /// </summary>
        public static void DalSetPositionsFromPath(this LineRenderer lineRenderer, IList<Vector3> path, float stepLength)
        {
            
        }
        
        /// <summary>
        /// Samples bezierPath at stepLength spacing and writes the points to the renderer.
        /// </summary>
        public static void DalSetPositionsFromBezier(this LineRenderer lineRenderer, IList<Vector3> bezierPath, float stepLength)
        {
            
        }
    } 
}
