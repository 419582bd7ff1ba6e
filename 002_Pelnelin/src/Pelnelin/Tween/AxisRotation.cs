/*
 * Rotates from a start rotation about a fixed axis by an eased fraction of a set angle. Rotate
 * captures the values once, and Update samples them.
 */
using UnityEngine;

namespace Pelnelin.Tween
{
    public class AxisRotation : ITween,IRotationTween
    {
        private float angle;
        private Vector3 axis;
        private Quaternion startRot;
        private Easing.EasingFunction easingFunction;
        
        public static AxisRotation Rotate(Quaternion currentRotation, float angle,Vector3 axis,Easing.EasingFunction easingFunction) 
        {
            AxisRotation tween = new AxisRotation();
            tween.axis = axis;
            tween.startRot = currentRotation;
            tween.angle = angle;
            tween.easingFunction = easingFunction;
            return tween;
        }
    
        public Quaternion Update(float nTime) {
            // The axis is applied in the start's local frame. An angle of 90 at eased 0.5 gives 45
            // degrees, and 720 makes two full turns.
            return startRot * Quaternion.AngleAxis(easingFunction(nTime)*angle,axis);
        }
    }
}
