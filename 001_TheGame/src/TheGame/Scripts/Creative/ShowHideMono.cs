/*
 * MonoBehaviour that carries only a public name string.
 */
using Pelnelin;
using Pelnelin.Ecs;
using PellaLin;
using UnityEngine;

namespace TheGame.Scripts.Creative
{
    public class ShowHideMono : MonoBehaviour
    {
        public string name;
    }
}
