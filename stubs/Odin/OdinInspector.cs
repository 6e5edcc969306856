// Stand-in for Odin Inspector (Sirenix.OdinInspector / Sirenix.Serialization): inspector attributes
// that mark members only, and the serialized base classes, which behave as the engine's own.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Sirenix.OdinInspector
{
	public enum ButtonSizes { Small = 0, Medium = 22, Large = 31, Gigantic = 62 }

	/// <summary>Shows a method as an inspector button; nothing runs it here.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ButtonAttribute : Attribute
	{
		public string Name;
		public ButtonSizes Size;
		public ButtonAttribute(string name, ButtonSizes buttonSize) { Name = name; Size = buttonSize; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public sealed class GUIColorAttribute : Attribute
	{
		public Color Color;
		public GUIColorAttribute(float r, float g, float b, float a = 1f) { Color = new Color(r, g, b, a); }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class ValueDropdownAttribute : Attribute
	{
		public string ValuesGetter;
		public ValueDropdownAttribute(string valuesGetter) { ValuesGetter = valuesGetter; }
	}

	public struct ValueDropdownItem<T>
	{
		public string Text;
		public T Value;
		public ValueDropdownItem(string text, T value) { Text = text; Value = value; }
	}

	public class ValueDropdownList<T> : List<ValueDropdownItem<T>>
	{
		public void Add(string text, T value) => Add(new ValueDropdownItem<T>(text, value));
	}

	public abstract class SerializedMonoBehaviour : MonoBehaviour { }
	public abstract class SerializedScriptableObject : ScriptableObject { }
}

namespace Sirenix.Serialization
{
	// Imported by the game, no member used.
	static class Placeholder { }
}
