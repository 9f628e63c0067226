// Stand-in for Unity's UnityEngine.Component, Behaviour, MonoBehaviour and ScriptableObject: the engine core's scripts.
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal override Object NameHolder => go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set { if (_enabled == value) return; _enabled = value; Engine.Sync(this); } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;   // Awake ran; OnEnable ran and OnDisable not since; Start ran
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => Engine.Stop(routine);
        public void StopAllCoroutines() => Engine.coroutines.FindAll(c => c.owner == this).ForEach(Engine.Stop);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.target == this);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This only constructs the instance, whereas Unity's CreateInstance also runs Awake and
        /// OnEnable on the new object.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}
