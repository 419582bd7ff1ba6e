/*
 * Maps each state, per action, to a target state, and fires callbacks stored on the target state
 * for that action. AddTransition and Action index the dictionary directly, so states must be added
 * with AddState before they are referenced. currentState starts at the enum's default value unless
 * set. Action moves from currentState and then calls the target's callback with the old and new
 * states.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace ZenreLin
{
	namespace DataStructures
	{
		public class SimpleStateMachine<StateT, ActionT> where StateT : Enum
		{
			public delegate void TransitionCallback(StateT from, StateT to);

			private class State
			{
				public readonly Dictionary<ActionT, StateT> actions = new Dictionary<ActionT, StateT>();
				public readonly Dictionary<ActionT, TransitionCallback> transitionCallbacks = new Dictionary<ActionT, TransitionCallback>();
			}

			/// <summary>
			/// Created by the first AddState; adding a state again replaces its entry and drops its
			/// transitions.
			/// </summary>
			private Dictionary<StateT, State> states;
			public StateT currentState;
			
			public void AddState(StateT s)
			{
				if (states == null)
					states = new Dictionary<StateT, State>();
				
				states[s] = new State();
			}

			public void AddTransition(StateT fromState, StateT toState, ActionT action, TransitionCallback OnTransition = null)
			{
				states[fromState].actions[action] = toState;
				if (OnTransition == null)
					return;
				// Callbacks are keyed by action on the destination, so transitions from different
				// states into the same state with the same action chain onto one shared callback.
				if (!states[toState].transitionCallbacks.ContainsKey(action))
					states[toState].transitionCallbacks.Add(action, OnTransition);
				else states[toState].transitionCallbacks[action] += OnTransition;
			}

			public void AddTransitionFromAnyState(StateT toState, ActionT action, TransitionCallback OnTransition = null)
			{
				// Every enum value gets the transition, so every value must already have been
				// added as a state, or the indexer throws.
				foreach (var from in Enum.GetValues(typeof(StateT)))
					states[(StateT) from].actions[action] = toState;

				if (OnTransition == null)
					return;

				if (!states[toState].transitionCallbacks.ContainsKey(action))
					states[toState].transitionCallbacks.Add(action, OnTransition);
				else states[toState].transitionCallbacks[action] += OnTransition;
			}

			public bool Action(ActionT action)
			{
				if (!states[currentState].actions.ContainsKey(action))
				{
					UnityEngine.Debug.Log(
						$"Possible transitions: [{string.Join(",", states[currentState].actions.Keys)}]. Action {action} not allowed in the current state {currentState}");
					return false;
				}

				var fromState = currentState;
				currentState = states[currentState].actions[action];
				if (states[currentState].transitionCallbacks.Count > 0 &&
				    states[currentState].transitionCallbacks.ContainsKey(action))
					states[currentState].transitionCallbacks[action](fromState, currentState);

				return true;
			}
		}
	}
}
