namespace A
{
	/// <summary>
	/// Outer class of TO, the track view type that RO's event data carries. Nothing in the program
	/// creates RO, so TO holds nothing.
	/// </summary>
	public sealed class HO
	{
		public sealed class TO
		{
		}
	}
}
