namespace AxPLAYERLib
{
	/// <summary>
	/// The player's PlayState values, the same numbers as SydeTo.Global's PS_* constants.
	/// </summary>
	public enum PlayStateConstants
	{
		psPLAYING = 1
	}
}
