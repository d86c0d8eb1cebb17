// Stand-in for Unity's engine: the Quaternion rotation type (Unity's Euler convention, degrees).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		const double Deg2Rad = Math.PI / 180.0;
		const double Rad2Deg = 180.0 / Math.PI;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		// Unity's order: the rotation turns about z first, then x, then y (world axes),
		// so q = qY * qX * qZ.
		public static Quaternion Euler(float x, float y, float z)
		{
			double hx = x * Deg2Rad * 0.5, hy = y * Deg2Rad * 0.5, hz = z * Deg2Rad * 0.5;
			double sx = Math.Sin(hx), cx = Math.Cos(hx);
			double sy = Math.Sin(hy), cy = Math.Cos(hy);
			double sz = Math.Sin(hz), cz = Math.Cos(hz);

			// qY * qX = (cy sx, sy cx, -sy sx, cy cx); then times qZ = (0, 0, sz, cz).
			double ax = cy * sx, ay = sy * cx, az = -sy * sx, aw = cy * cx;
			return new Quaternion(
				(float)(ax * cz + ay * sz),
				(float)(ay * cz - ax * sz),
				(float)(aw * sz + az * cz),
				(float)(aw * cz - az * sz));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// The inverse of Euler: each angle in [0, 360).
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
				if (n < 1e-12) return Vector3.zero;
				qx /= n; qy /= n; qz /= n; qw /= n;

				// The needed entries of the rotation matrix R = Ry * Rx * Rz.
				double r00 = 1.0 - 2.0 * (qy * qy + qz * qz);
				double r02 = 2.0 * (qx * qz + qw * qy);
				double r10 = 2.0 * (qx * qy + qw * qz);
				double r11 = 1.0 - 2.0 * (qx * qx + qz * qz);
				double r12 = 2.0 * (qy * qz - qw * qx);
				double r20 = 2.0 * (qx * qz - qw * qy);
				double r22 = 1.0 - 2.0 * (qx * qx + qy * qy);

				double cosX = Math.Sqrt(r10 * r10 + r11 * r11);
				double ex = Math.Atan2(-r12, cosX);
				double ey, ez;
				if (cosX > 1e-6)
				{
					ey = Math.Atan2(r02, r22);
					ez = Math.Atan2(r10, r11);
				}
				else
				{
					// Looking straight up or down: y and z turn about the same axis, so put it all in y.
					ey = Math.Atan2(-r20, r00);
					ez = 0.0;
				}
				return new Vector3(WrapDegrees(ex * Rad2Deg), WrapDegrees(ey * Rad2Deg), WrapDegrees(ez * Rad2Deg));
			}
			set
			{
				this = Euler(value);
			}
		}

		static float WrapDegrees(double a)
		{
			a %= 360.0;
			if (a < 0.0) a += 360.0;
			if (Math.Abs(a) < 1e-4 || a > 360.0 - 1e-4) return 0f;
			return (float)a;
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double ax = axis.x, ay = axis.y, az = axis.z;
			double n = Math.Sqrt(ax * ax + ay * ay + az * az);
			if (n < 1e-6) return identity;
			double h = angle * Deg2Rad * 0.5;
			double s = Math.Sin(h) / n;
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(h));
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			return LookRotation(forward, Vector3.up);
		}

		// The rotation that takes +z to forward and +y as near to up as it can.
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			double fx = forward.x, fy = forward.y, fz = forward.z;
			double fn = Math.Sqrt(fx * fx + fy * fy + fz * fz);
			if (fn < 1e-6) return identity;
			fx /= fn; fy /= fn; fz /= fn;

			// right = up x forward
			double rx = upwards.y * fz - upwards.z * fy;
			double ry = upwards.z * fx - upwards.x * fz;
			double rz = upwards.x * fy - upwards.y * fx;
			double rn = Math.Sqrt(rx * rx + ry * ry + rz * rz);
			if (rn < 1e-6) return FromTo(0.0, 0.0, 1.0, fx, fy, fz);
			rx /= rn; ry /= rn; rz /= rn;

			// up = forward x right
			double ux = fy * rz - fz * ry;
			double uy = fz * rx - fx * rz;
			double uz = fx * ry - fy * rx;

			// Columns of the rotation matrix are right, up, forward.
			return FromMatrix(rx, ux, fx, ry, uy, fy, rz, uz, fz);
		}

		// The shortest rotation taking unit vector a to unit vector b.
		static Quaternion FromTo(double ax, double ay, double az, double bx, double by, double bz)
		{
			double dot = ax * bx + ay * by + az * bz;
			double cx, cy, cz, cw;
			if (dot < -1.0 + 1e-9)
			{
				// Half a turn about any axis at right angles to a.
				cx = ay; cy = -ax; cz = 0.0;
				if (cx * cx + cy * cy < 1e-12) { cx = 0.0; cy = az; cz = -ay; }
				cw = 0.0;
			}
			else
			{
				cx = ay * bz - az * by;
				cy = az * bx - ax * bz;
				cz = ax * by - ay * bx;
				cw = 1.0 + dot;
			}
			double n = Math.Sqrt(cx * cx + cy * cy + cz * cz + cw * cw);
			return new Quaternion((float)(cx / n), (float)(cy / n), (float)(cz / n), (float)(cw / n));
		}

		static Quaternion FromMatrix(double m00, double m01, double m02, double m10, double m11, double m12,
			double m20, double m21, double m22)
		{
			double qx, qy, qz, qw;
			double trace = m00 + m11 + m22;
			if (trace > 0.0)
			{
				double s = Math.Sqrt(trace + 1.0) * 2.0;
				qw = 0.25 * s;
				qx = (m21 - m12) / s;
				qy = (m02 - m20) / s;
				qz = (m10 - m01) / s;
			}
			else if (m00 > m11 && m00 > m22)
			{
				double s = Math.Sqrt(1.0 + m00 - m11 - m22) * 2.0;
				qw = (m21 - m12) / s;
				qx = 0.25 * s;
				qy = (m01 + m10) / s;
				qz = (m02 + m20) / s;
			}
			else if (m11 > m22)
			{
				double s = Math.Sqrt(1.0 + m11 - m00 - m22) * 2.0;
				qw = (m02 - m20) / s;
				qx = (m01 + m10) / s;
				qy = 0.25 * s;
				qz = (m12 + m21) / s;
			}
			else
			{
				double s = Math.Sqrt(1.0 + m22 - m00 - m11) * 2.0;
				qw = (m10 - m01) / s;
				qx = (m02 + m20) / s;
				qy = (m12 + m21) / s;
				qz = 0.25 * s;
			}
			double n = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
			return new Quaternion((float)(qx / n), (float)(qy / n), (float)(qz / n), (float)(qw / n));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			double ax = a.x, ay = a.y, az = a.z, aw = a.w;
			double bx = b.x, by = b.y, bz = b.z, bw = b.w;
			return new Quaternion(
				(float)(aw * bx + ax * bw + ay * bz - az * by),
				(float)(aw * by + ay * bw + az * bx - ax * bz),
				(float)(aw * bz + az * bw + ax * by - ay * bx),
				(float)(aw * bw - ax * bx - ay * by - az * bz));
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double x2 = q.x * 2.0, y2 = q.y * 2.0, z2 = q.z * 2.0;
			double xx = q.x * x2, yy = q.y * y2, zz = q.z * z2;
			double xy = q.x * y2, xz = q.x * z2, yz = q.y * z2;
			double wx = q.w * x2, wy = q.w * y2, wz = q.w * z2;
			double vx = v.x, vy = v.y, vz = v.z;
			return new Vector3(
				(float)((1.0 - (yy + zz)) * vx + (xy - wz) * vy + (xz + wy) * vz),
				(float)((xy + wz) * vx + (1.0 - (xx + zz)) * vy + (yz - wx) * vz),
				(float)((xz - wy) * vx + (yz + wx) * vy + (1.0 - (xx + yy)) * vz));
		}

		// Unity compares rotations approximately, by their dot product.
		public static bool operator ==(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w > 0.999999f;
		}

		public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
	}
}
