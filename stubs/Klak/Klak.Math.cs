// Stand-in for Klak.Math (DTween): critically damped springs that move a value toward a target.
using UnityEngine;

namespace Klak.Math
{
	public static class DTween
	{
		/// <summary>One frame (Time.deltaTime) of a critically damped spring of the given speed;
		/// velocity carries over between calls.</summary>
		public static float Step(float current, float target, ref float velocity, float speed)
		{
			float dt = Time.deltaTime;
			float n1 = velocity - (current - target) * (speed * speed * dt);
			float n2 = 1 + speed * dt;
			velocity = n1 / (n2 * n2);
			return current + velocity * dt;
		}

		public static Vector3 Step(Vector3 current, Vector3 target, ref Vector3 velocity, float speed)
		{
			return new Vector3(Step(current.x, target.x, ref velocity.x, speed), Step(current.y, target.y, ref velocity.y, speed),
				Step(current.z, target.z, ref velocity.z, speed));
		}
	}
}
