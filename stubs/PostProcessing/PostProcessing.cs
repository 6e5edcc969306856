// Stand-in for the post-processing stack (UnityEngine.Rendering.PostProcessing): volumes, profiles
// and effect settings hold their values; no image effect is applied.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
	[Serializable]
	public class ParameterOverride<T>
	{
		public T value;
	}
	[Serializable] public sealed class FloatParameter : ParameterOverride<float> { }

	public abstract class PostProcessEffectSettings : ScriptableObject
	{
		public bool active = true;
	}
	public sealed class ChromaticAberration : PostProcessEffectSettings
	{
		public FloatParameter intensity = new FloatParameter();
	}
	public sealed class DepthOfField : PostProcessEffectSettings
	{
		public FloatParameter focalLength = new FloatParameter { value = 50f };
	}

	public sealed class PostProcessProfile : ScriptableObject
	{
		public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
		public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
		{
			foreach (var s in settings)
				if (s is T t) { outSetting = t; return true; }
			outSetting = null;
			return false;
		}
	}

	/// <summary>Its profile is its own copy of the shared one, made on first use, or an empty profile
	/// when none is shared.</summary>
	public sealed class PostProcessVolume : MonoBehaviour
	{
		public PostProcessProfile sharedProfile;
		PostProcessProfile instance;
		public PostProcessProfile profile
		{
			get
			{
				if (instance == null)
				{
					instance = ScriptableObject.CreateInstance<PostProcessProfile>();
					if (sharedProfile != null)
						foreach (var s in sharedProfile.settings) instance.settings.Add(Instantiate(s));
				}
				return instance;
			}
			set => instance = value;
		}
	}

	public sealed class PostProcessLayer : MonoBehaviour { }
}
