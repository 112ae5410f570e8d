// Stand-in for the Unity engine's Animator and legacy Animation: no animation runs, the Animator records the triggers it is given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Every SetTrigger name, in order.
        public readonly List<string> Triggers = new List<string>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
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

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                // An unknown name creates a state here; Unity gives null.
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
            // Always true; Unity returns false when no clip has that name.
            return true;
        }
    }
}
