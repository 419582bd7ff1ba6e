/*
 * Declares a settings toggle's component: which setting it controls, its icon, and on and off
 * colours.
 */
using System;
using Pelnelin.Ecs;
using UnityEngine;
using UnityEngine.UI;

namespace BelmeLia.UI
{
   [System.Serializable]
   public struct SettingsToggleComp : IComponent
   {
      /// <summary>
      /// Unity stores enum fields by their numeric value, so reordering members would change saved
      /// choices.
      /// </summary>
      public enum SettingsType
      {
         Vibration,
         Sound,
         Music,
      };
      
      public SettingsType type;
      public Image icon;
      public Color enabledColor;
      public Color disabledColor;
   }

   public class SettingsToggleSerialized : Pelnelin.SelsaNex.SerializedComponent<SettingsToggleComp>
   {
   }
}
