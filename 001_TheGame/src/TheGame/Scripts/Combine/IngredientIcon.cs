/*
 * Serializable pair of sprite renderers: the plain icon and its ticked version.
 */
using System;
using UnityEngine;

namespace TheGame.Scripts.Combine
{
    [Serializable]
    public struct IngredientIcon
    {
        public SpriteRenderer icon;
        public SpriteRenderer iconTicked;
    }
}
