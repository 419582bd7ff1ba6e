using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Pelnelin.Ecs
{
    /// <summary>
    /// Runs a world's systems in the order they were added, each in the states it was added for.
    /// Before PreAwake it fills every Filter field of every system and every field whose type is a
    /// registered service.
    /// </summary>
    public class SystemManager
    {
        readonly World world;
        readonly List<(System system, int[] states)> systems = new List<(System, int[])>();
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>The current state; a system runs when it was added for it (or for every state).</summary>
        public int state;

        public SystemManager(World world) { this.world = world; world.manager = this; }

        public IEnumerable<System> allSystems => systems.Select(s => s.system);

        /// <summary>Registers a service that systems read through a field of its type.</summary>
        public void Inject(object service) => services[service.GetType()] = service;

        /// <summary>Adds a system that runs in the given states (all states when none are given).</summary>
        public void Add(System system, int[] states = null) => systems.Add((system, states));

        /// <summary>Injects, then runs PreAwake, Awake and Start of every system.</summary>
        public void Start()
        {
            foreach (var (system, _) in systems) Inject(system);
            foreach (var (system, _) in systems) Run(system.PreAwake);
            world.ApplyCustomResets();
            foreach (var (system, _) in systems) Run(system.Awake);
            foreach (var (system, _) in systems) Run(system.Start);
        }

        void Inject(System system)
        {
            system.World = world;
            for (var type = system.GetType(); type != null && type != typeof(System); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Filter).IsAssignableFrom(field.FieldType))
                    {
                        var filter = (Filter)field.GetValue(system) ?? (Filter)Activator.CreateInstance(field.FieldType);
                        filter.World = world;
                        field.SetValue(system, filter);
                    }
                    else if (field.GetValue(system) == null)
                    {
                        var service = services.Values.FirstOrDefault(field.FieldType.IsInstanceOfType);
                        if (service != null) field.SetValue(system, service);
                    }
                }
            }
        }

        bool Runs(int[] states) => states == null || Array.IndexOf(states, state) >= 0;

        /// <summary>Runs one hook of a system, then tidies the world's storage.</summary>
        void Run(Action hook)
        {
            try { hook(); }
            finally { world.Flush(); }
        }

        /// <summary>PreUpdate then Update of the systems that run in the current state.</summary>
        public void Update()
        {
            world.frame++;
            DTime.deltaTime = Time.deltaTime;
            world.events.DispatchEvents();
            foreach (var (system, states) in systems.ToArray()) if (Runs(states)) Run(system.PreUpdate);
            var all = systems.ToArray();
            foreach (var (system, states) in all)
            {
                world.BeforeSystemUpdate(all.Length);
                if (!Runs(states)) continue;
                world.inSystemUpdate = true;
                try { Run(system.Update); }
                finally { world.inSystemUpdate = false; }
            }
        }

        public void LateUpdate()
        {
            foreach (var (system, states) in systems.ToArray()) if (Runs(states)) Run(system.LateUpdate);
        }

        public void FixedUpdate()
        {
            DTime.fixedDeltaTime = Time.fixedDeltaTime;
            foreach (var (system, states) in systems.ToArray()) if (Runs(states)) Run(system.FixedUpdate);
        }
    }
}
