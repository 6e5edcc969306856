// Stand-in for Shapes (line and polyline renderers): hold their points and colour; draw nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Shapes
{
	public abstract class ShapeRenderer : MonoBehaviour
	{
		public Color Color = Color.white;
		public bool meshOutOfDate;
	}

	public struct PolylinePoint
	{
		public Vector3 point;
		public Color color;
		public float thickness;
		public PolylinePoint(Vector3 point, Color color) { this.point = point; this.color = color; thickness = 1f; }
	}

	/// <summary>
	/// Endpoints are only held here; Shapes draws a line between them.
	/// </summary>
	public class Line : ShapeRenderer
	{
		public Vector3 Start, End;
	}

	public class Polyline : ShapeRenderer
	{
		public List<PolylinePoint> points = new List<PolylinePoint>();
		public void AddPoint(Vector3 point) { points.Add(new PolylinePoint(point, Color.white)); meshOutOfDate = true; }
	}
}
