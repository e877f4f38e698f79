/*
 * Three-dimensional gradient (Perlin) noise: a smooth pseudo-random value in [0, 1] for any point,
 * the same point always giving the same value. Each lattice corner gets a gradient from a fixed
 * integer hash of its coordinates, so no random state is used.
 */
using UnityEngine;

public static class PerlinNoise
{
	#region Methods
	/// <summary>
	/// The noise at the point, in [0, 1]
	/// </summary>
	public static float GetNoise(float x, float y, float z)
	{
		int x0 = Mathf.FloorToInt(x);
		int y0 = Mathf.FloorToInt(y);
		int z0 = Mathf.FloorToInt(z);

		float fx = x - x0;
		float fy = y - y0;
		float fz = z - z0;

		float u = Fade(fx);
		float v = Fade(fy);
		float w = Fade(fz);

		float x00 = Mathf.Lerp(Gradient(x0, y0, z0, fx, fy, fz), Gradient(x0 + 1, y0, z0, fx - 1f, fy, fz), u);
		float x10 = Mathf.Lerp(Gradient(x0, y0 + 1, z0, fx, fy - 1f, fz), Gradient(x0 + 1, y0 + 1, z0, fx - 1f, fy - 1f, fz), u);
		float x01 = Mathf.Lerp(Gradient(x0, y0, z0 + 1, fx, fy, fz - 1f), Gradient(x0 + 1, y0, z0 + 1, fx - 1f, fy, fz - 1f), u);
		float x11 = Mathf.Lerp(Gradient(x0, y0 + 1, z0 + 1, fx, fy - 1f, fz - 1f), Gradient(x0 + 1, y0 + 1, z0 + 1, fx - 1f, fy - 1f, fz - 1f), u);

		float noise = Mathf.Lerp(Mathf.Lerp(x00, x10, v), Mathf.Lerp(x01, x11, v), w);

		// The gradients below keep the noise within [-1, 1].
		return Mathf.Clamp01((noise + 1f) * 0.5f);
	}

	private static float Fade(float t)
	{
		return t * t * t * (t * (t * 6f - 15f) + 10f);
	}

	/// <summary>
	/// The dot product of the corner's gradient (one of the twelve cube edge directions) with the offset
	/// </summary>
	private static float Gradient(int ix, int iy, int iz, float dx, float dy, float dz)
	{
		switch (Hash(ix, iy, iz) % 12)
		{
			case 0: return dx + dy;
			case 1: return -dx + dy;
			case 2: return dx - dy;
			case 3: return -dx - dy;
			case 4: return dx + dz;
			case 5: return -dx + dz;
			case 6: return dx - dz;
			case 7: return -dx - dz;
			case 8: return dy + dz;
			case 9: return -dy + dz;
			case 10: return dy - dz;
			default: return -dy - dz;
		}
	}

	private static uint Hash(int ix, int iy, int iz)
	{
		unchecked
		{
			uint h = (uint)ix * 73856093u ^ (uint)iy * 19349663u ^ (uint)iz * 83492791u;
			h ^= h >> 13;
			h *= 0x5bd1e995u;
			h ^= h >> 15;
			return h;
		}
	}
	#endregion
}
