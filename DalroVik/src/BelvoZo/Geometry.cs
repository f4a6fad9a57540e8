using System;

namespace BelvoZo
{
	/// <summary>
	/// XML座標系(ポイント単位)の点。nullを取り得るように参照型とする
	/// </summary>
	public class Point
	{
		public double X;
		public double Y;

		public Point()
		{
		}

		public Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		public Point(Point src)
		{
			X = src.X;
			Y = src.Y;
		}
	}

	/// <summary>
	/// XML座標系の矩形(左上と幅・高さ)
	/// </summary>
	public class Rect
	{
		public double Left;
		public double Top;
		public double Width;
		public double Height;

		public Rect()
		{
		}

		public Rect(double left, double top, double width, double height)
		{
			Left = left;
			Top = top;
			Width = width;
			Height = height;
		}
	}

	/// <summary>
	/// XML座標系の大きさ(X=幅、Y=高さ)
	/// </summary>
	public class Size
	{
		public double X;
		public double Y;
	}

	public static class Func
	{
		/// <summary>
		/// 原点からの相対座標 p を rad だけ回転し(Y軸下向きの画面では時計回り)、原点を足した絶対座標にする
		/// </summary>
		public static void Rotate(Point origin, double rad, ref Point p)
		{
			double cos = Math.Cos(rad);
			double sin = Math.Sin(rad);
			// Example: rad = π/2 and origin (10,10) turn relative (1,0) into absolute (10,11).
			double x = p.X * cos - p.Y * sin;
			double y = p.X * sin + p.Y * cos;
			// p is overwritten in place, so the caller's relative value is lost.
			p.X = origin.X + x;
			p.Y = origin.Y + y;
		}
	}
}
