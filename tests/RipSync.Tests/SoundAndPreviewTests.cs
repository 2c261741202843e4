/*
 * Checks that SoundManager takes its length and name from a WAVE file, and that it refuses a text
 * file and leaves the length at 0. Also checks that PreviewManager moves Now with the clock and
 * stops at the set length.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RipSync.Managers;
using Xunit;

namespace RipSync.Tests
{
	public class SoundAndPreviewTests
	{
		[Fact]
		public void WaveFileGivesItsLength()
		{
			ApplicationManager am = TestEnv.Reset();
			string wav = TestEnv.WriteWav(Path.Combine(TestEnv.NewTempDir(), "voice.wav"), 2.5);

			Assert.True(am.SoundManager.SetSoundFile(wav));

			Assert.Equal(2.5, am.SoundManager.Length, 3);
			Assert.Equal("voice", am.SoundManager.SoundName);
		}

		[Fact]
		public void FileThatIsNotWaveIsRefused()
		{
			ApplicationManager am = TestEnv.Reset();
			string txt = Path.Combine(TestEnv.NewTempDir(), "memo.wav");
			File.WriteAllText(txt, "これは音ではありません");

			Assert.False(am.SoundManager.SetSoundFile(txt));

			Assert.Equal(0, am.SoundManager.Length);
		}

		[Fact]
		public void PlayMovesNowWithTheClockAndStopsAtLength()
		{
			ApplicationManager am = TestEnv.Reset();
			PreviewManager pm = am.PreviewManager;
			pm.SetOptionalLength(0.6);
			Stopwatch sw = Stopwatch.StartNew();

			pm.Play(0);
			double mid = -1;
			// DoEvents keeps messages flowing while waiting. mid samples Now once 0.3 s have
			// passed, and the 5 s limit ends the loop if playback never stops.
			while (pm.Playing && sw.Elapsed.TotalSeconds < 5)
			{
				Application.DoEvents();
				if (mid < 0 && sw.Elapsed.TotalSeconds >= 0.3)
				{
					mid = pm.Now;
				}
			}

			Assert.False(pm.Playing);
			Assert.InRange(mid, 0.2, 0.5);
			Assert.InRange(sw.Elapsed.TotalSeconds, 0.55, 2.0);
			Assert.Equal(0.6, pm.Now);
		}
	}
}
