/*
 * Shared logger that appends timestamped lines to a text file and keeps the file's whole text in
 * memory. Open reads the existing file and then writes at its end. Write does nothing until Open
 * succeeds. Close writes a closing line before releasing the file.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace RipSync
{
	public class Logger : IDisposable
	{
		private string log = "";

		public string Log
		{
			get
			{
				return log;
			}
		}

		private static Logger instance;

		private TextWriter writer;
		private Stream stream;

		public static Logger GetInstance()
		{
			if(instance == null)
			{
				instance = new Logger();
			}
			return instance;
		}

		public static string GetDefaultLogFileName()
		{
			string dir = Application.StartupPath;
			return Path.Combine(dir, "log.txt");
		}

		public bool Open()
		{
			return Open(GetDefaultLogFileName());
		}

		public bool Open(string _logfile)
		{
			Close();
			TextReader reader = null;
			TextWriter writer = null;
			Stream strm = null;
			try
			{
				strm = new FileStream(_logfile, FileMode.OpenOrCreate, FileAccess.ReadWrite);
				writer = new StreamWriter(strm);
				reader = new StreamReader(strm);
				// Reading to the end leaves the shared stream positioned there, so the writer
				// appends rather than overwriting.
				log = reader.ReadToEnd();
			}
			catch
			{
				if(strm != null)
				{
					strm.Close();
				}
				// The earlier Close has already run, so a failed Open leaves the logger closed and
				// Write silent.
				return false;
			}
			this.writer = writer;
			this.stream = strm;
			Write(LogLevel.Info, "Logger", "Logger starts. ---------------------------");
			return true;
		}

		public void Close()
		{
			if(writer != null)
			{
				Write(LogLevel.Info, "Logger", "Logger closes. ---------------------------");
				// Closing the stream releases the file; the writer is simply dropped, since every
				// Write has already flushed.
				stream.Close();
				stream = null;
				writer = null;
			}
		}

		public void ErrorWrite(string _name, Exception _e)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("エラーが発生しました。");
			sb.AppendLine(string.Format("type {0}", _e.GetType().Name));
			sb.AppendLine(string.Format("at {0} ({1})", _e.Source, _e.TargetSite));
			sb.AppendLine(_e.Message);
			sb.AppendLine(_e.StackTrace);
			Write(LogLevel.Error, _name, sb.ToString());
		}

		public void Write(LogLevel _level, string _name, string _message)
		{
			if(writer == null)
			{
				return;
			}
			string levelString = "";
			// Levels outside the four cases give an empty level field.
			switch (_level)
			{
				case LogLevel.Info:
					levelString = "Info";
					break;
				case LogLevel.Notice:
					levelString = "Notice";
					break;
				case LogLevel.Warn:
					levelString = "Warn";
					break;
				case LogLevel.Error:
					levelString = "Error";
					break;
			}
			string s = string.Format("[{0}][{1}][{2}] {3} ",
				DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"),
				levelString,
				_name,
				_message);
			log += "\r\n" + s;
			writer.WriteLine(s);
			// Flushing each line keeps the file current even if Close is never reached.
			writer.Flush();
		}

		public void Dispose()
		{
			Close();
		}
	}
}
