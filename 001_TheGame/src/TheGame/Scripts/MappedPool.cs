/*
 * Keeps one prefab instance per integer id. Get returns the instance already mapped to the id and
 * reactivates it, or instantiates the prefab, takes its T component and maps it. Release only
 * deactivates the instance and keeps the mapping, so a later Get with that id reuses it, while
 * ReleaseAndDestroy destroys the GameObject and forgets the id. Both release methods return false
 * for an unknown id.
 */
using System.Collections.Generic;
using Pelnelin.Ecs;
using BelmeLia;
using UnityEngine;

namespace TheGame.Scripts
{
    [System.Serializable]
    public class MappedPool<T> where T : UnityEngine.Component
    {
        [SerializeField]
        private GameObject prefab;

        private Dictionary<int, T> map = new Dictionary<int, T>();

        public T Get(int id, out bool created)
        {
            if ( map.TryGetValue(
                    id,
                    out var result ) )
            {
                // created is false here and true below, so a caller can tell a reused instance
                // from a new one.
                created = false;
                result.gameObject.SetActive( true );
                return result;
            }

            created = true;

            var value = Object.Instantiate( prefab );
            value.SetActive( true );
            var component = value.GetComponent<T>();

            map[id] = component;

            return component;
        }

        public bool ReleaseAndDestroy( int id )
        {
            if ( map.TryGetValue(
                    id,
                    out var value ) )
            {
                Object.Destroy( value.gameObject );
                map.Remove( id );

                return true;
            }

            return false;
        }

        public bool Release( int id )
        {
            if ( map.TryGetValue(
                    id,
                    out var value ) )
            {
                value.gameObject.SetActive( false );

                return true;
            }

            return false;
        }
    }
}
