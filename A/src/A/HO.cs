namespace A
{
	/// <summary>
	/// Outer class of TrackView, the track view type that ProjectEventArgs carries. Nothing in the
	/// program creates ProjectEventArgs, so TrackView holds nothing.
	/// </summary>
	public sealed class HO
	{
		public sealed class TrackView
		{
		}
	}
}
