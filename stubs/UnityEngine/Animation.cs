// Stand-in for UnityEngine's Animator and legacy Animation (parameters, layers, states: state only), written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Layers: index 0 is "Base Layer" (weight 1); the host adds the others. Replaced, never changed in
        // place, since a clone shares these arrays with its original.
        string[] layerNames = { "Base Layer" };
        float[] layerWeights = { 1f };
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] readonly Dictionary<int, string> states = new Dictionary<int, string>();

        /// <summary>Host: the triggers set by SetTrigger and not yet consumed. No state machine runs here, so
        /// the host (or a test) reads them and removes the ones its transitions would consume.</summary>
        [NonSerialized] public readonly HashSet<string> Triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetFloat(string name, float value) { }   // nothing reads floats back
        public void SetTrigger(string name) => Triggers.Add(name);

        public int GetLayerIndex(string layerName) => Array.IndexOf(layerNames, layerName);
        public float GetLayerWeight(int layerIndex) => layerIndex >= 0 && layerIndex < layerWeights.Length ? layerWeights[layerIndex] : 0f;
        public void SetLayerWeight(int layerIndex, float weight)
        {
            if (layerIndex < 0 || layerIndex >= layerWeights.Length) return;
            layerWeights = (float[])layerWeights.Clone();
            layerWeights[layerIndex] = weight;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(states.TryGetValue(layerIndex, out string s) ? s : null);

        /// <summary>Host: adds a layer (as the controller would have it) and returns its index.</summary>
        public int AddLayer(string layerName)
        {
            layerNames = layerNames.Append(layerName).ToArray();
            layerWeights = layerWeights.Append(0f).ToArray();
            return layerNames.Length - 1;
        }
        /// <summary>Host: sets the name of the state the layer is in, which GetCurrentAnimatorStateInfo(layer).IsName compares.</summary>
        public void SetCurrentState(int layerIndex, string stateName) => states[layerIndex] = stateName;
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;
        internal AnimatorStateInfo(string stateName) { this.stateName = stateName; }
        public bool IsName(string name) => stateName != null && stateName == name;
    }

    public class Animation : Behaviour, IEnumerable
    {
        AnimationState[] states = new AnimationState[0];

        public AnimationState this[string name] => States().FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => States().GetEnumerator();

        /// <summary>Host: adds the state of a clip by its name (time 0, speed 1) and returns it.</summary>
        public AnimationState AddState(string clipName)
        {
            var state = new AnimationState { name = clipName, owner = this };
            states = States().Append(state).ToArray();
            return state;
        }
        // A clone shares the array with its original: it takes copies of the states on first use.
        AnimationState[] States()
        {
            if (states.Any(s => !ReferenceEquals(s.owner, this)))
                states = states.Select(s => new AnimationState { name = s.name, time = s.time, speed = s.speed, owner = this }).ToArray();
            return states;
        }
    }

    public class AnimationState
    {
        internal string name;
        internal Animation owner;
        public float time;
        public float speed = 1f;
    }
}
