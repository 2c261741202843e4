// Stand-in: Managed DirectX の AudioVideoPlayback (Windows 専用) の代わりに、SoundManager が
// 呼ぶメンバだけを持つ。WAVE ファイルを読んで長さを求め、再生位置を時計で進める。
// 音は出さない (この環境にはサウンドデバイスがない)。
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Microsoft.DirectX.AudioVideoPlayback
{
	public enum SeekPositionFlags
	{
		AbsolutePositioning
	}

	public class Audio : IDisposable
	{
		private double duration;
		/// <summary>停止中の再生位置(秒)</summary>
		private double position = 0;
		private Stopwatch clock = new Stopwatch();
		private bool disposed = false;

		/// <summary>
		/// RIFF/WAVE として読めないファイルは例外を投げる。
		/// </summary>
		public Audio(string fileName)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(fileName)))
			{
				if (ReadId(reader) != "RIFF")
				{
					throw new InvalidDataException("RIFF ファイルではありません。");
				}
				reader.ReadInt32();
				if (ReadId(reader) != "WAVE")
				{
					throw new InvalidDataException("WAVE ファイルではありません。");
				}
				int bytesPerSecond = 0;
				long dataSize = -1;
				while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
				{
					string id = ReadId(reader);
					long size = reader.ReadUInt32();
					long next = reader.BaseStream.Position + size + (size % 2);
					if (id == "fmt ")
					{
						reader.ReadInt16();
						reader.ReadInt16();
						reader.ReadInt32();
						bytesPerSecond = reader.ReadInt32();
					}
					else if (id == "data")
					{
						dataSize = size;
					}
					reader.BaseStream.Position = next;
				}
				if (bytesPerSecond <= 0 || dataSize < 0)
				{
					throw new InvalidDataException("fmt または data チャンクがありません。");
				}
				duration = (double)dataSize / bytesPerSecond;
			}
		}

		private static string ReadId(BinaryReader _reader)
		{
			return Encoding.ASCII.GetString(_reader.ReadBytes(4));
		}

		/// <summary>長さ(秒)</summary>
		public double Duration
		{
			get { return duration; }
		}

		/// <summary>現在の再生位置(秒)</summary>
		private double Current
		{
			get { return position + clock.Elapsed.TotalSeconds; }
		}

		public bool Playing
		{
			get
			{
				if (clock.IsRunning && Current > duration)
				{
					Stop();
				}
				return clock.IsRunning;
			}
		}

		public bool Disposed
		{
			get { return disposed; }
		}

		/// <summary>
		/// Only starts the clock that advances the position, and no sound is played, unlike the
		/// library's Audio, which plays the loaded file.
		/// </summary>
		public void Play()
		{
			clock.Start();
		}

		public void Stop()
		{
			position = Math.Min(Current, duration);
			clock.Reset();
		}

		/// <param name="position">100ナノ秒単位の位置</param>
		public void SeekCurrentPosition(double position, SeekPositionFlags flags)
		{
			this.position = position / 10000000.0;
			if (clock.IsRunning)
			{
				clock.Restart();
			}
		}

		public void Dispose()
		{
			clock.Reset();
			disposed = true;
		}
	}
}
