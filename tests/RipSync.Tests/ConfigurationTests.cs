/*
 * Checks that ApplicationManager keeps settings across a save to a config file and a load from it.
 * Also checks that loading when the default file is absent restores the defaults and still reports
 * success.
 */
using System.Drawing;
using System.IO;
using RipSync.Managers;
using Xunit;

namespace RipSync.Tests
{
	public class ConfigurationTests
	{
		[Fact]
		public void ChangedSettingSurvivesSaveAndLoad()
		{
			ApplicationManager am = TestEnv.Reset();
			string file = Path.Combine(TestEnv.NewTempDir(), "global.config");
			am.Configuration.MainFormSize = new Size(640, 480);
			am.Configuration.EditFormStatus = ControlStatus.Flow;
			am.Configuration.HomePage = "http://localhost/";
			Assert.True(am.SaveConfig(file));

			// Changes a value after saving, so the assertions below show that it came back from
			// the file and not from memory.
			am.Configuration.MainFormSize = new Size(1, 1);
			Assert.True(am.LoadConfig(file));

			Assert.Equal(new Size(640, 480), am.Configuration.MainFormSize);
			Assert.Equal(ControlStatus.Flow, am.Configuration.EditFormStatus);
			Assert.Equal("http://localhost/", am.Configuration.HomePage);
		}

		[Fact]
		public void MissingFileGivesDefaults()
		{
			ApplicationManager am = TestEnv.Reset();
			File.Delete(ApplicationManager.GetDefaultConfigFileName());
			// Set to the opposite of its default, so the assertion after LoadConfig shows that the
			// missing file reset it.
			am.Configuration.ConfirmBeforeDelete = false;

			Assert.True(am.LoadConfig());

			Assert.True(am.Configuration.ConfirmBeforeDelete);
			Assert.True(am.Configuration.ShowManualAtStartup);
			Assert.Equal(ControlStatus.InMain, am.Configuration.ObjectFormStatus);
			Assert.Equal("", am.Configuration.HomePage);
		}
	}
}
