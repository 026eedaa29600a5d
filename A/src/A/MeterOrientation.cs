namespace A
{
	/// <summary>
	/// How a level meter (LEDSoundMeter, LEDMeter) lays out its bars.
	/// </summary>
	public enum MeterOrientation
	{
		Horizontal,
		Vertical
	}
}
