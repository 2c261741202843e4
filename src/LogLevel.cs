namespace RipSync
{
	/// <summary>
	/// ログの重要度
	/// </summary>
	public enum LogLevel
	{
		Info,
		Notice,
		Warn,
		Error
	}
}
