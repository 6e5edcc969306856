/*
 * Treats two resolutions as equal when width and height match, ignoring refresh rate, with a hash
 * that agrees.
 */
using System.Collections.Generic;
using UnityEngine;

internal class ResolutionComparer : IEqualityComparer<Resolution>
{
	public bool Equals(Resolution x, Resolution y)
	{
		return x.width == y.width && x.height == y.height;
	}

	public int GetHashCode(Resolution obj)
	{
		return obj.width.GetHashCode() ^ obj.height.GetHashCode();
	}
}
