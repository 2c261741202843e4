/*
 * Four extension mappings each pass a display name, a description and a file extension to the base
 * class. Each turns a file path into an object in CreateObject: png becomes an ImageObject, lab
 * becomes a Table through LabReader.ReadLab, wav becomes an ExtMapSound, and rsp becomes an
 * ExtMapRSP.
 */
using RipSync.Others;
using RipSync.Plugins.Bases;

namespace StandardPlugins
{
	/// <summary>
	/// png ファイルを画像の描画オブジェクトとして開く
	/// </summary>
	public class PngMapping : ExtensionMapping
	{
		public PngMapping()
			: base("PNG画像", "PNGファイルを画像の描画オブジェクトとして読み込みます。", "png")
		{
		}

		public override object CreateObject(string _filename)
		{
			ImageObject image = new ImageObject();
			// Returns null rather than an empty ImageObject when the image cannot be read, because
			// LoadImage has already logged the error.
			if (!image.LoadImage(_filename))
			{
				return null;
			}
			return image;
		}
	}

	/// <summary>
	/// lab ファイルをリップシンクデータとして開く
	/// </summary>
	public class LabMapping : ExtensionMapping
	{
		public LabMapping()
			: base("labファイル", "labファイルをリップシンクデータとして読み込みます。", "lab")
		{
		}

		public override object CreateObject(string _filename)
		{
			// ReadLab can return null after it has shown an error message box.
			return LabReader.ReadLab(_filename);
		}
	}

	/// <summary>
	/// wav ファイルをサウンドとして開く
	/// </summary>
	public class WavMapping : ExtensionMapping
	{
		public WavMapping()
			: base("WAVEサウンド", "WAVEファイルをサウンドデータに設定します。", "wav")
		{
		}

		public override object CreateObject(string _filename)
		{
			return new ExtMapSound(_filename);
		}
	}

	/// <summary>
	/// rsp ファイルをプロジェクトとして開く
	/// </summary>
	public class RspMapping : ExtensionMapping
	{
		public RspMapping()
			: base("RSPプロジェクト", "RSPファイルをプロジェクトとして開きます。", "rsp")
		{
		}

		public override object CreateObject(string _filename)
		{
			return new ExtMapRSP(_filename);
		}
	}
}
