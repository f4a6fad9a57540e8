using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace PPMReader
{
	/// <summary>
	/// pdftoppm の出力形式(カラー:PPM, グレー:PGM, 白黒:PBM)
	/// </summary>
	public enum PpmColorMode
	{
		pcmColor,
		pcmGray,
		pcmMono
	}

	/// <summary>
	/// PPM/PGM/PBM(バイナリ形式 P6/P5/P4)を BMP に変換する
	/// </summary>
	public static class PPMTools
	{
		/// <summary>
		/// One flag is shared by every conversion. Only a conversion that sees it clears it.
		/// </summary>
		private static bool _InterruptFlag = false;

		/// <summary>
		/// Passing false does nothing, so a pending interrupt cannot be withdrawn.
		/// </summary>
		public static void SetInterrupt(bool value)
		{
			if (value)
			{
				_InterruptFlag = true;
			}
		}

		/// <summary>
		/// ppmFile を読み込み、24bit の BMP として bmpFile に保存する。失敗・中断時は false
		/// </summary>
		public static bool Convert(string ppmFile, string bmpFile)
		{
			try
			{
				using (FileStream fs = new FileStream(ppmFile, FileMode.Open, FileAccess.Read, FileShare.Read))
				using (BufferedStream bs = new BufferedStream(fs))
				{
					string magic = ReadToken(bs);
					if (magic != "P4" && magic != "P5" && magic != "P6")
					{
						return false;
					}
					int width = int.Parse(ReadToken(bs));
					int height = int.Parse(ReadToken(bs));
					// P4 has no maxval in its header, so it is read as 1.
					int maxVal = magic == "P4" ? 1 : int.Parse(ReadToken(bs));
					if (width <= 0 || height <= 0 || maxVal <= 0 || maxVal > 65535)
					{
						return false;
					}
					int channels = magic == "P6" ? 3 : 1;
					// A maxval above 255 means two bytes per sample, read high byte first by
					// Sample.
					int sampleBytes = maxVal > 255 ? 2 : 1;
					// P4 packs 8 pixels per byte and pads each row to whole bytes. For example, a
					// width of 10 gives 2 bytes.
					int rowBytes = magic == "P4" ? (width + 7) / 8 : width * channels * sampleBytes;
					byte[] row = new byte[rowBytes];

					using (Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb))
					{
						BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
						try
						{
							// Stride can be negative, so Abs is used for the buffer size. Only
							// width * 3 bytes are copied per row.
							byte[] line = new byte[Math.Abs(data.Stride)];
							for (int y = 0; y < height; y++)
							{
								// Checked once per row. The flag is reset so the next conversion
								// is not cancelled.
								if (_InterruptFlag)
								{
									_InterruptFlag = false;
									return false;
								}
								if (!ReadFull(bs, row))
								{
									return false;
								}
								for (int x = 0; x < width; x++)
								{
									byte r, g, b;
									if (magic == "P4")
									{
										// 1 が黒
										r = g = b = ((row[x / 8] >> (7 - x % 8)) & 1) == 1 ? (byte)0 : (byte)255;
									}
									else
									{
										r = Sample(row, (x * channels) * sampleBytes, sampleBytes, maxVal);
										g = channels == 3 ? Sample(row, (x * channels + 1) * sampleBytes, sampleBytes, maxVal) : r;
										b = channels == 3 ? Sample(row, (x * channels + 2) * sampleBytes, sampleBytes, maxVal) : r;
									}
									// BMP の画素は B,G,R の順
									line[x * 3] = b;
									line[x * 3 + 1] = g;
									line[x * 3 + 2] = r;
								}
								// Copying a whole line at a time skips the stride padding bytes.
								Marshal.Copy(line, 0, data.Scan0 + y * data.Stride, width * 3);
							}
						}
						finally
						{
							bmp.UnlockBits(data);
						}
						bmp.Save(bmpFile, ImageFormat.Bmp);
					}
				}
				return true;
			}
			catch
			{
				// A bad number, a read error or a GDI+ failure all end here as false.
				return false;
			}
		}

		private static byte Sample(byte[] row, int offset, int sampleBytes, int maxVal)
		{
			int v = sampleBytes == 2 ? (row[offset] << 8) | row[offset + 1] : row[offset];
			// Scales the sample to 0..255. For example, with maxVal 1023, a value of 512 becomes
			// 127.
			return (byte)(maxVal == 255 ? v : Math.Min(255, v * 255 / maxVal));
		}

		private static bool ReadFull(Stream s, byte[] buf)
		{
			int read = 0;
			while (read < buf.Length)
			{
				int n = s.Read(buf, read, buf.Length - read);
				if (n <= 0)
				{
					return false;
				}
				read += n;
			}
			return true;
		}

		// ヘッダの語を1つ読む(空白と # からのコメントを読み飛ばし、語の後の空白1文字を消費する)
		private static string ReadToken(Stream s)
		{
			int c = s.ReadByte();
			while (c == '#' || char.IsWhiteSpace((char)c))
			{
				if (c == '#')
				{
					while (c != '\n' && c != -1)
					{
						c = s.ReadByte();
					}
				}
				c = s.ReadByte();
			}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Stops at the first whitespace byte after the token and consumes it, so after maxval
			// the stream sits on the first pixel byte. At end of file this returns an empty token,
			// which int.Parse rejects.
			while (c != -1 && !char.IsWhiteSpace((char)c))
			{
				sb.Append((char)c);
				c = s.ReadByte();
			}
			return sb.ToString();
		}
	}
}
