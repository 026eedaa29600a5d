namespace A
{
	/// <summary>
	/// How a level meter (HP, IP) lays out its bars.
	/// </summary>
	public enum VP
	{
		Horizontal,
		Vertical
	}
}
