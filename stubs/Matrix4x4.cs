// Stand-in for Unity's engine: the Matrix4x4 type (row-major fields mRC, points as columns).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f; m.m11 = 1f; m.m22 = 1f; m.m33 = 1f;
				return m;
			}
		}

		// A point, ignoring the bottom row (no projection).
		public Vector3 MultiplyPoint3x4(Vector3 p)
		{
			return new Vector3(
				m00 * p.x + m01 * p.y + m02 * p.z + m03,
				m10 * p.x + m11 * p.y + m12 * p.z + m13,
				m20 * p.x + m21 * p.y + m22 * p.z + m23);
		}

		// Translation, then rotation, then scale as one matrix: p' = pos + q * (scale * p).
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			double x = q.x, y = q.y, z = q.z, w = q.w;
			double x2 = x * 2.0, y2 = y * 2.0, z2 = z * 2.0;
			double xx = x * x2, yy = y * y2, zz = z * z2;
			double xy = x * y2, xz = x * z2, yz = y * z2;
			double wx = w * x2, wy = w * y2, wz = w * z2;

			Matrix4x4 m;
			m.m00 = (float)((1.0 - (yy + zz)) * s.x);
			m.m10 = (float)((xy + wz) * s.x);
			m.m20 = (float)((xz - wy) * s.x);
			m.m30 = 0f;
			m.m01 = (float)((xy - wz) * s.y);
			m.m11 = (float)((1.0 - (xx + zz)) * s.y);
			m.m21 = (float)((yz + wx) * s.y);
			m.m31 = 0f;
			m.m02 = (float)((xz + wy) * s.z);
			m.m12 = (float)((yz - wx) * s.z);
			m.m22 = (float)((1.0 - (xx + yy)) * s.z);
			m.m32 = 0f;
			m.m03 = pos.x;
			m.m13 = pos.y;
			m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}
	}
}
