namespace RipSync
{
	/// <summary>
	/// オブジェクトリスト・エディットの表示状態
	/// </summary>
	public enum ControlStatus
	{
		/// <summary>非表示</summary>
		Hidden,
		/// <summary>フローティング</summary>
		Flow,
		/// <summary>メインウインドウ内</summary>
		InMain
	}
}
