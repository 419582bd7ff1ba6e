/*
 * Component holding a group of particle systems and applying each change to every system in the
 * array in turn.
 */
using Pelnelin.Ecs;
using UnityEngine;

namespace Pelnelin.SelsaNex.SerializedComponents
{
    public struct ParticleComp : IComponent
    {
        public ParticleSystem[] particles;

        public void SetStartColor(Color startColor)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                // main and emission are Unity struct accessors whose setters write through to the
                // particle system, so changing the local copy needs no write-back.
                var main = particles[i].main;

                main.startColor = startColor;
            }

        }

        public void SetEmit(bool emit)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                var emission = particles[i].emission;

                emission.enabled = emit;
            }
        }

        /// <summary>
        /// The count applies per system, so three systems with n of 5 emit 15 particles in total.
        /// </summary>
        public void Emit(int n)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].Emit(n);
            }
        }
    }

}
