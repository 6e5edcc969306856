// Stand-in for DOTween's (DG.Tweening) shortcut extensions on the engine's components: each tween
// reads its start value when it starts and writes the eased value every frame.
using System;
using UnityEngine;
using UnityEngine.Audio;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Tweener Make(object target, float duration, Func<Action<float>> begin) =>
			DOTween.Add(new Tweener(begin, duration) { target = target });

		static Tweener Floats(object target, float duration, Func<float> get, Action<float> set, float end) =>
			Make(target, duration, () => { float from = get(); return t => set(from + (end - from) * t); });
		static Tweener Vectors(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end) =>
			Make(target, duration, () => { var from = get(); return t => set(Vector3.LerpUnclamped(from, end, t)); });
		internal static Tweener Colors(object target, float duration, Func<Color> get, Action<Color> set, Color end) =>
			Make(target, duration, () => { var from = get(); return t => set(new Color(from.r + (end.r - from.r) * t, from.g + (end.g - from.g) * t, from.b + (end.b - from.b) * t, from.a + (end.a - from.a) * t)); });
		internal static Tweener Alpha(object target, float duration, Func<Color> get, Action<Color> set, float end) =>
			Floats(target, duration, () => get().a, a => { var c = get(); c.a = a; set(c); }, end);
		static Tweener Rotations(object target, float duration, Func<Quaternion> get, Action<Quaternion> set, Quaternion end) =>
			Make(target, duration, () => { var from = get(); return t => set(Quaternion.Slerp(from, end, t)); });

		public static Tweener DOMove(this Transform t, Vector3 end, float duration) => Vectors(t, duration, () => t.position, v => t.position = v, end);
		/// <summary>
		/// This stub ignores snapping, while DOTween rounds the tweened value to whole numbers when
		/// snapping is true.
		/// </summary>
		public static Tweener DOMoveY(this Transform t, float end, float duration, bool snapping) => t.DOMoveY(end, duration);
		public static Tweener DOMoveY(this Transform t, float end, float duration) => Floats(t, duration, () => t.position.y, y => { var p = t.position; p.y = y; t.position = p; }, end);
		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) => Vectors(t, duration, () => t.localPosition, v => t.localPosition = v, end);
		public static Tweener DOLocalMoveY(this Transform t, float end, float duration) => Floats(t, duration, () => t.localPosition.y, y => { var p = t.localPosition; p.y = y; t.localPosition = p; }, end);
		public static Tweener DOScale(this Transform t, Vector3 end, float duration) => Vectors(t, duration, () => t.localScale, v => t.localScale = v, end);
		public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(new Vector3(end, end, end), duration);
		public static Tweener DOScaleZ(this Transform t, float end, float duration) => Floats(t, duration, () => t.localScale.z, z => { var s = t.localScale; s.z = z; t.localScale = s; }, end);
		/// <summary>
		/// In this stub every mode but Fast lerps the Euler angles toward end, while DOTween's
		/// WorldAxisAdd and LocalAxisAdd add end to the current rotation.
		/// </summary>
		public static Tweener DORotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
			mode == RotateMode.Fast ? Rotations(t, duration, () => t.rotation, q => t.rotation = q, Quaternion.Euler(end))
				: Vectors(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, end);
		public static Tweener DOLocalRotate(this Transform t, Vector3 end, float duration, RotateMode mode = RotateMode.Fast) =>
			mode == RotateMode.Fast ? Rotations(t, duration, () => t.localRotation, q => t.localRotation = q, Quaternion.Euler(end))
				: Vectors(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, end);
		public static Tweener DOLocalRotateQuaternion(this Transform t, Quaternion end, float duration) => Rotations(t, duration, () => t.localRotation, q => t.localRotation = q, end);

		public static Tweener DOFade(this SpriteRenderer r, float end, float duration) => Alpha(r, duration, () => r.color, c => r.color = c, end);
		public static Tweener DOColor(this SpriteRenderer r, Color end, float duration) => Colors(r, duration, () => r.color, c => r.color = c, end);
		public static Tweener DOFade(this Material m, float end, float duration) => Alpha(m, duration, () => m.color, c => m.color = c, end);
		public static Tweener DOColor(this Material m, Color end, float duration) => Colors(m, duration, () => m.color, c => m.color = c, end);
		public static Tweener DOColor(this Material m, Color end, string property, float duration) => Colors(m, duration, () => m.GetColor(property), c => m.SetColor(property, c), end);
		public static Tweener DOFloat(this Material m, float end, string property, float duration) => Floats(m, duration, () => m.GetFloat(property), v => m.SetFloat(property, v), end);
		public static Tweener DOFloat(this Material m, float end, int propertyID, float duration) => Floats(m, duration, () => m.GetFloat(propertyID), v => m.SetFloat(propertyID, v), end);
		public static Tweener DOColor(this Camera c, Color end, float duration) => Colors(c, duration, () => c.backgroundColor, v => c.backgroundColor = v, end);
		public static Tweener DOIntensity(this Light l, float end, float duration) => Floats(l, duration, () => l.intensity, v => l.intensity = v, end);
		public static Tweener DOFade(this AudioSource a, float end, float duration) => Floats(a, duration, () => a.volume, v => a.volume = v, end);
		public static Tweener DOFade(this TMPro.TMP_Text x, float end, float duration) => Alpha(x, duration, () => x.color, c => x.color = c, end);
		public static Tweener DOColor(this TMPro.TMP_Text x, Color end, float duration) => Colors(x, duration, () => x.color, c => x.color = c, end);
		public static Tweener DOSetFloat(this AudioMixer m, string name, float end, float duration) =>
			Floats(m, duration, () => m.GetFloat(name, out float v) ? v : 0f, v => m.SetFloat(name, v), end);
	}
}
