/*
 * Declares the pause button's component, with Inspector-set menu container and tint image, plus a
 * runtime paused flag.
 */
using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.UI;

namespace BelmeLia.UI
{
   [System.Serializable]
   public struct PauseButtonComp : IComponent
   {
      public RectTransform pauseMenuContainer;
      public Image tintImage;
      
      [System.NonSerialized]
      public bool paused;
   }

   public class PauseButtonSerialized : Pelnelin.SelsaNex.SerializedComponent<PauseButtonComp>
   {
   }
}
