/*
 * Static entry points for engine sound control, each addressed by an event name and an optional
 * GameObject that defaults to null; the previewer calls Start, Stop, SetRPM and SetLoad.
 */
using UnityEngine;

namespace Fabric {
	namespace SoundPack {
		internal static class Engine {

			public static void Start (string eventName, GameObject gameObject = null) { }

			public static void Stop (string eventName, GameObject gameObject = null) { }

			public static void SetVolume (string eventName, float volume, GameObject gameObject = null) { }

			public static void SetPitch (string eventName, float pitch, GameObject gameObject = null) { }

			public static void StopAll (string eventName) { }

			public static void SetRPM (string eventName, float rpm, GameObject gameObject = null) { }

			public static void SetLoad (string eventName, float load, GameObject gameObject = null) { }
		}
	}
}
