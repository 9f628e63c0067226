// Stand-in for Unity's UnityEngine.Animator: keeps its parameters but plays nothing; what a clip would animate the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        // Nothing consumes a trigger here, so it stays set.
        public void SetTrigger(string name) => triggers.Add(name);

        // Host read-out: whether the trigger is set.
        public bool WasTriggered(string name) => triggers.Contains(name);
    }
}
