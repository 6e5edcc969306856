// Stand-in for Cinemachine: virtual cameras, their pipeline stages and dolly paths hold their values;
// no camera is moved and nothing is drawn.
using System;
using UnityEngine;

namespace Cinemachine
{
	public static class CinemachineCore
	{
		public enum Stage { Body, Aim, Noise, Finalize }
	}

	[Serializable]
	public struct LensSettings
	{
		public float FieldOfView, OrthographicSize, NearClipPlane, FarClipPlane;
	}

	public abstract class CinemachineVirtualCameraBase : MonoBehaviour
	{
		public int Priority = 10;
		public void UpdateCameraState(Vector3 worldUp, float deltaTime) { }
	}

	/// <summary>Its pipeline components sit on a hidden child "cm", one per stage, as in the plug-in.
	/// A stage is empty until AddCinemachineComponent fills it (a scene's own pipeline is content).</summary>
	public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
	{
		public LensSettings m_Lens = new LensSettings { FieldOfView = 60f, OrthographicSize = 5f, NearClipPlane = 0.1f, FarClipPlane = 5000f };

		Transform Pipeline(bool make)
		{
			foreach (Transform child in transform)
				if (child.name == "cm") return child;
			if (!make) return null;
			var cm = new GameObject("cm") { hideFlags = HideFlags.HideInHierarchy };
			cm.transform.SetParent(transform, false);
			return cm.transform;
		}
		public CinemachineComponentBase GetCinemachineComponent(CinemachineCore.Stage stage)
		{
			var cm = Pipeline(false);
			if (cm == null) return null;
			foreach (var c in cm.GetComponents<CinemachineComponentBase>())
				if (c.Stage == stage) return c;
			return null;
		}
		public T AddCinemachineComponent<T>() where T : CinemachineComponentBase
		{
			var cm = Pipeline(true);
			var added = cm.gameObject.AddComponent<T>();
			foreach (var c in cm.GetComponents<CinemachineComponentBase>())
				if (c != added && c.Stage == added.Stage) DestroyImmediate(c);
			return added;
		}
	}

	public abstract class CinemachineComponentBase : MonoBehaviour
	{
		public abstract CinemachineCore.Stage Stage { get; }
	}
	public class CinemachineTrackedDolly : CinemachineComponentBase
	{
		public CinemachinePathBase m_Path;
		public float m_PathPosition;
		public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Body;
	}
	public class CinemachineHardLookAt : CinemachineComponentBase
	{
		public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Aim;
	}
	public class CinemachineComposer : CinemachineComponentBase
	{
		public override CinemachineCore.Stage Stage => CinemachineCore.Stage.Aim;
	}

	public abstract class CinemachinePathBase : MonoBehaviour { }
	public class CinemachinePath : CinemachinePathBase
	{
		[Serializable]
		public struct Waypoint
		{
			public Vector3 position;
			public float roll;
		}
		public bool m_Looped;
		public Waypoint[] m_Waypoints = new Waypoint[0];
	}
}
