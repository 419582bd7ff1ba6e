/*
 * Holds lookups that pick the closest interaction target for a position and table. Dispensers are
 * keyed by ingredient type; combiners, customers and plate holders by dish type; cutters and trash
 * bins are plain lists. Every lookup shown reports a TargetEntity through an out parameter and
 * returns a bool. Each of them returns false with the out value left at default, so a caller sees
 * no target.
 */
using System.Collections;
using System.Collections.Generic;
using Pelnelin.Ecs;
using Pelnelin.SelsaNex;
using Pelnelin.SelsaNex.Components;
using TheGame.Scripts.Interaction;
using UnityEngine;

namespace TheGame.Scripts.Cut
{
    public class AIInteractionMap
    {
        // Class to map target entites with specific key

        public class TargetEntityMap<Key>
        {
            /// <summary>
            /// Maps each key to every target registered under it; several targets can share one
            /// key.
            /// </summary>
            public Dictionary<Key, List<TargetInfo>> map;

            public void Add(Key key, TargetInfo targetEntity)
            {
            }

            /// <summary>
            /// Sets result to default and returns false, so result must not be read as a target
            /// when the call fails.
            /// </summary>
            public bool GetClosest(Key key, Vector3 pos, int tableId, out TargetEntity result)
            {
                result = default;
                return false;
            }
        }

        /// <summary>
        /// The registered form of a target: its position and the entity that is interacted with.
        /// </summary>
        public struct TargetInfo
        {
            public Vector3 pos;
            public Pelnelin.Ecs.Entity interactableEntity;
        }

        /// <summary>
        /// The result form of a lookup; it has the same two fields as TargetInfo.
        /// </summary>
        public struct TargetEntity
        {
            public Vector3 pos;
            public Pelnelin.Ecs.Entity interactableEntity;
        }

        /// <summary>
        /// Keyed by ingredient type, unlike the dish-keyed maps below.
        /// </summary>
        private readonly TargetEntityMap<Ingredient.IngredientComp.Type> dispenserMap;

        private readonly TargetEntityMap<Dish.DishComp.Type> combinerMap;
        private readonly TargetEntityMap<Dish.DishComp.Type> customerMap;
        private readonly TargetEntityMap<Dish.DishComp.Type> holderMap;

        private readonly List<TargetInfo> cutters;
        private readonly List<TargetInfo> trashes;

        /// <summary>
        /// The list-based lookup used for targets without a key; it sets result to default and
        /// returns false.
        /// </summary>
        public static bool GetClosest(IList<TargetInfo> targetList, Vector3 pos, int tableId,
            out TargetEntity result)
        {
            result = default;
            return false;
        }

        /// <summary>
        /// Receives the filter of interaction areas with their transforms.
        /// </summary>
        public void Update(Filter<InteractionAreaComp, TransformComp> interactionAreaFilter)
        {
        }

        public bool GetClosestCombinerEntity(Vector3 pos, Dish.DishComp.Type dishType, int tableId, out TargetEntity combinerTarget)
        {
            combinerTarget = default;
            return false;
        }
            
        public bool GetClosestPlateHolder(Vector3 pos, Dish.DishComp.Type dishType, int tableId, out TargetEntity holderTarget)
        {
            holderTarget = default;
            return false;
        }
        
        public bool GetClosestPlateHolderWithDish(Vector3 pos, Dish.DishComp.Type dishType, out TargetEntity holderTarget)
        {
            holderTarget = default;
            return false;
        }
        
        public bool GetClosestDispenserEntity(Vector3 pos, Ingredient.IngredientComp.Type ingredientType, int tableId, out TargetEntity dispenserEntity)
        {
            dispenserEntity = default;
            return false;
        }
        
        public bool GetClosestCustomer(Vector3 pos, Dish.DishComp.Type dishType, int tableId, out TargetEntity customerEntity)
        {
            customerEntity = default;
            return false;
        }

        public bool GetClosestCutterEntity(Vector3 pos, int tableId, out TargetEntity closestCutterEntity)
        {
            closestCutterEntity = default;
            return false;
        }

        public bool GetClosestTrashEntityEntity(Vector3 pos, int tableId, out TargetEntity trashEntity)
        {
            trashEntity = default;
            return false;
        }

        private void AddInteractionArea(Pelnelin.Ecs.Entity interactionAreaEntity, ref InteractionAreaComp interactionAreaComp, ref TransformComp transformComp)
        {
        }
    }
}
