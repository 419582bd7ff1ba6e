/*
 * Extension methods on Unity's Transform for finding descendants, walking the hierarchy
 * depth-first or breadth-first, activating or removing children in bulk, stepping position,
 * rotation and scale toward targets, and overwriting single axes of world position, local position
 * or local scale. The collectors are built on the iterators: each one gathers every visited node
 * into a list and then drops the starting transform. The name search descends recursively through
 * a private helper. The class holds no state, so its calls can be made in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZenreLin
{
    public static class TransformExtensions
    {
        public static T[] DalGetComponentsInChildOnly<T>(this Transform transform) where T : Component
        {
            // Passing true includes components on inactive objects, and the filter drops any
            // component sitting on this transform itself, so the result holds descendants only. It
            // is an empty array when nothing below matches.
            return transform.GetComponentsInChildren<T>(true).Where((t) => t.transform!=transform ).ToArray<T>();
        }
        public static void DalReset(this Transform trans)
        {
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }

        public static void DalResetLocal(this Transform transform)
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Searches descendants only, never this transform itself, in depth-first pre-order
        /// following child index order, and returns the first transform whose name matches exactly.
        /// Returns null when nothing matches or there are no children.
        /// </summary>
        public static Transform DalGetChildByName(this Transform transform, string name)
        {
            Transform result;
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform childByNameR = TransformExtensions.GetChildByNameR(transform.GetChild(i), name);
                if (childByNameR != null)
                {
                    result = childByNameR;
                    return result;
                }
            }

            result = null;
            return result;
        }

        private static Transform GetChildByNameR(Transform transform, string name)
        {
            Transform result;
            // string.Equals is ordinal and case-sensitive. A node is checked before its own
            // children, so a matching parent hides any matching node below it.
            if (transform.name.Equals(name))
            {
                result = transform;
                return result;
            }

            for (int i = 0; i < transform.childCount; i++)
            {
                Transform childByNameR = TransformExtensions.GetChildByNameR(transform.GetChild(i), name);
                if (childByNameR != null)
                {
                    result = childByNameR;
                    return result;
                }
            }

            result = null;
            return result;
        }

        public static void DalDeactivateChildren(this Transform trans)
        {
            // Only direct children are affected. SetActive does not change childCount, so indexing
            // forward visits each child once.
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform child = trans.GetChild(i);
                child.gameObject.SetActive(false);
            }
        }
        public static void DalDestroyChildrenImmediate(this Transform trans)
        {
            // Always taking index 0 works because detaching the child first lowers childCount on
            // every pass, which lets the while loop end.
            while (trans.childCount > 0)
            {
                Transform child = trans.GetChild(0);
                child.SetParent(null);
                UnityEngine.Object.DestroyImmediate(child.gameObject);
            }
        }
        public static void DalActivateChildren(this Transform trans)
        {
            for (int i = 0; i < trans.childCount; i++)
            {
                Transform child = trans.GetChild(i);
                child.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Pre-order: the node itself is passed to the action before its subtree, and children
        /// follow index order. Enumerating a Transform yields its direct children, including
        /// inactive ones. Recursion depth grows with hierarchy depth.
        /// </summary>
        public static void DalIterateHierarchyDepthFirst(this Transform transform, Action<GameObject> Action)
        {
            Action(transform.gameObject);
            foreach (Transform transform2 in transform)
            {
                transform2.DalIterateHierarchyDepthFirst(Action);
            }
        }

        /// <summary>
        /// Visits the tree one level at a time. For a root A with children B and C, where B has
        /// child D, the order is A, B, C, D.
        /// </summary>
        public static void DalIterateHierarchyBreadthFirst(this Transform transform, Action<GameObject> Action)
        {
            List<Transform> children = new List<Transform>();
            children.Add(transform);
            while (children.Count > 0)
            {
                List<Transform> nextChildren = new List<Transform>();
                foreach (Transform child in children)
                {
                    Action(child.gameObject);
                    // A node's children are read after the action has run on it, so children the
                    // action adds or removes change what the next level contains.
                    for (int i = 0; i < child.childCount; i++)
                    {
                        nextChildren.Add(child.GetChild(i));
                    }
                }
                children = nextChildren;
            }
        }

        public static Transform[] DalGetAllChildDepthFirst(this Transform transform)
        {
            List<Transform> list = new List<Transform>();
            transform.DalIterateHierarchyDepthFirst(delegate (GameObject g)
            {
                list.Add(g.transform);
            });
            // The root is the first element collected, and Remove takes out that one entry,
            // leaving only descendants; a leaf transform gives an empty array.
            list.Remove(transform);
            return list.ToArray();
        }

        public static Transform[] DalGetAllChildBreadthFirst(this Transform transform)
        {
            List<Transform> list = new List<Transform>();
            transform.DalIterateHierarchyBreadthFirst(delegate (GameObject g)
            {
                list.Add(g.transform);
            });
            list.Remove(transform);
            return list.ToArray();
        }

        public static void DalMoveTowards(this Transform transform, Vector3 targetPos, float distance)
        {
            // Vector3.MoveTowards limits the step to distance and stops exactly on the target
            // instead of overshooting it.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, distance);
        }

        public static void DalMoveTowardsLocal(this Transform transform, Vector3 targetPos, float distance)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, distance);
        }

        public static void DalRotateTowards(this Transform transform, Quaternion targetRotation, float angle)
        {
            // angle is the largest rotation allowed in this call, in degrees; the result stops at
            // the target.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, angle);
        }

        public static void DalRotateTowardsLocal(this Transform transform, Quaternion targetRotation, float angle)
        {
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation, targetRotation, angle);
        }

        public static void DalScaleTowardLocal(this Transform transform, Vector3 targetScale, float amount)
        {
            // The step is a fraction of the gap that remains, so repeated calls close in on the
            // target more and more slowly. From (1,1,1) toward (3,1,1) with amount 0.5 the gap is
            // 2 and the step is 1, giving (2,1,1), and the next call gives (2.5,1,1). An amount of
            // 1 or more reaches the target at once.
            transform.localScale = Vector3.MoveTowards(transform.localScale, targetScale, (targetScale - transform.localScale).magnitude * amount);
        }

        public static void DalSetX(this Transform trans, float x)
        {
            // position returns a copy of the Vector3 struct, so the copy is edited and then
            // assigned back; assigning to trans.position.x directly does not compile.
            Vector3 position = trans.position;
            position.x = x;
            trans.position = position;
        }

        public static void DalSetY(this Transform trans, float y)
        {
            Vector3 position = trans.position;
            position.y = y;
            trans.position = position;
        }

        public static void DalSetZ(this Transform trans, float z)
        {
            Vector3 position = trans.position;
            position.z = z;
            trans.position = position;
        }

        public static void DalSetXY(this Transform trans, float x, float y)
        {
            Vector3 position = trans.position;
            position.x = x;
            position.y = y;
            trans.position = position;
        }

        /// <summary>
        /// Only x and y are taken from the Vector2; the world z stays as it is.
        /// </summary>
        public static void DalSetXY(this Transform trans, Vector2 pos)
        {
            Vector3 position = trans.position;
            position.x = pos.x;
            position.y = pos.y;
            trans.position = position;
        }

        public static void DalSetXZ(this Transform trans, float x, float z)
        {
            Vector3 position = trans.position;
            position.x = x;
            position.z = z;
            trans.position = position;
        }

        public static void DalSetYZ(this Transform trans, float y, float z)
        {
            Vector3 position = trans.position;
            position.y = y;
            position.z = z;
            trans.position = position;
        }

        /// <summary>
        /// The local setters follow the same copy, edit and write-back pattern, acting on
        /// localPosition relative to the parent.
        /// </summary>
        public static void DalSetLocalX(this Transform trans, float x)
        {
            Vector3 localPosition = trans.localPosition;
            localPosition.x = x;
            trans.localPosition = localPosition;
        }

        public static void DalSetLocalY(this Transform trans, float y)
        {
            Vector3 localPosition = trans.localPosition;
            localPosition.y = y;
            trans.localPosition = localPosition;
        }

        public static void DalSetLocalZ(this Transform trans, float z)
        {
            Vector3 localPosition = trans.localPosition;
            localPosition.z = z;
            trans.localPosition = localPosition;
        }

        public static void DalSetLocalXY(this Transform trans, float x, float y)
        {
            Vector3 localPosition = trans.localPosition;
            localPosition.x = x;
            localPosition.y = y;
            trans.localPosition = localPosition;
        }

        public static void DalSetLocalXZ(this Transform trans, float x, float z)
        {
            Vector3 localPosition = trans.localPosition;
            localPosition.x = x;
            localPosition.z = z;
            trans.localPosition = localPosition;
        }

        public static void DalSetLocalYZ(this Transform trans, float y, float z)
        {
            Vector3 localPosition = trans.localPosition;
            localPosition.y = y;
            localPosition.z = z;
            trans.localPosition = localPosition;
        }

        /// <summary>
        /// Changes one axis of localScale and keeps the other two.
        /// </summary>
        public static void DalSetLocalScaleX(this Transform transform, float x)
        {
            Vector3 localScale = transform.localScale;
            localScale.x = x;
            transform.localScale = localScale;
        }

        public static void DalSetLocalScaleY(this Transform transform, float y)
        {
            Vector3 localScale = transform.localScale;
            localScale.y = y;
            transform.localScale = localScale;
        }

        public static void DalSetLocalScaleZ(this Transform transform, float z)
        {
            Vector3 localScale = transform.localScale;
            localScale.z = z;
            transform.localScale = localScale;
        }

        public static void DalSetLocalScaleXY(this Transform trans, float x, float y)
        {
            Vector3 localScale = trans.localScale;
            localScale.x = x;
            localScale.y = y;
            trans.localScale = localScale;
        }

        public static void DalSetLocalScaleXZ(this Transform trans, float x, float z)
        {
            Vector3 localScale = trans.localScale;
            localScale.x = x;
            localScale.z = z;
            trans.localScale = localScale;
        }

        public static void DalSetLocalScaleYZ(this Transform trans, float y, float z)
        {
            Vector3 localScale = trans.localScale;
            localScale.y = y;
            localScale.z = z;
            trans.localScale = localScale;
        }

        /// <summary>
        /// The parent is assigned before the local reset because assigning parent keeps the world
        /// pose and rewrites local values. Resetting afterwards places the new child exactly at the
        /// parent's origin, with no rotation and unit scale.
        /// </summary>
        public static Transform DalEmptyChild(this Transform transform, string name)
        {
            GameObject gameObject = new GameObject();
            gameObject.transform.parent = transform;
            gameObject.name = name;
            gameObject.transform.DalResetLocal();
            return gameObject.transform;
        }
    }
}
