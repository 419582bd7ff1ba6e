/*
 * Component for a juice maker. It holds the character spot, animators and objects for the machine
 * and the ingredient animation, the ingredient asset it uses, and the juice dish prefab. It also
 * keeps a holder entity, a tick icon, and a runtime-only making flag.
 */
using Pelnelin.Ecs;
using TheGame.Scripts.Ingredient;
using UnityEngine;

namespace TheGame.Scripts.Juice
{
    [System.Serializable]
    public struct JuiceMakerComp : IComponent
    {
        public Transform characterPos;

        public Animator juiceMakerAnimator;

        public Transform ingredientAnimPos;

        public Animator ingredientAnimator;

        public GameObject slicedIngredient1;
        public GameObject slicedIngredient2;

        public GameObject ingredientAnimObject;

        public IngredientScriptable ingredient;

        public GameObject juiceDishEntityPrefab;

        public Entity holderEntity;

        public GameObject iconTick;

        /// <summary>A juice is being made now.</summary>
        [System.NonSerialized] public bool making;
    }
}
