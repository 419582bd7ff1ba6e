/*
 * Pairs an IEnumerator with a CoroutineManager, a MonoBehaviour whose class here declares no
 * members of its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

namespace ZenreLin.Coroutines
{
    public class Routine
    {
        public IEnumerator routine;

        public CoroutineManager coroutineManager;
    }

    /// <summary>The MonoBehaviour that runs routines as coroutines.</summary>
    public class CoroutineManager : MonoBehaviour
    {
    }
}
