// Stand-in for more of the engine (UnityEngine): sprite masks, capsule colliders, layers and animation
// curves hold their values; nothing is drawn or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }
	public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }
	public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

	public class SpriteMask : Renderer { }
	public class CapsuleCollider : Collider { }

	/// <summary>The project's layers are settings, not sources: the engine's built-in layers keep
	/// their numbers and a layer named by the code gets the next user layer.</summary>
	public struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
		};
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			if (!layers.TryGetValue(layerName, out int layer))
			{
				layer = 8 + layers.Count - 5;
				if (layer > 31) return -1;
				layers[layerName] = layer;
			}
			return layer;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) : this(time, value, 0, 0) { }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>Evaluates its keys with Hermite segments; no keys gives 0, as in the engine.</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys = new Keyframe[0];
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			var last = keys[keys.Length - 1];
			if (t >= last.time) return last.value;
			int i = 1;
			while (keys[i].time < t) i++;
			Keyframe a = keys[i - 1], b = keys[i];
			float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent
				+ (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
