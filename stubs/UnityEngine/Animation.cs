// Stand-in for the Unity engine's Animator and legacy Animation: no animation runs, they record the triggers and states they are given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Every SetTrigger name, in order.
        public readonly List<string> Triggers = new List<string>();

        // Every ResetTrigger name, in order.
        public readonly List<string> ResetTriggers = new List<string>();

        // Every state name given to Play, in order.
        public readonly List<string> States = new List<string>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            ResetTriggers.Add(name);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            States.Add(stateName);
        }
    }

    public sealed class AnimationClip : Object
    {
    }

    public sealed class AnimationState
    {
        public float length { get; set; } = 1f;

        public float speed { get; set; } = 1f;

        public float time { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        // Every clip name given to Play, in order.
        public readonly List<string> Played = new List<string>();

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState();
                    states[name] = state;
                }
                return state;
            }
        }

        public bool Play(string animation)
        {
            Played.Add(animation);
            return true;
        }
    }
}
