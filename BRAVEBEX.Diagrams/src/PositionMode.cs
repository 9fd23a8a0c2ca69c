namespace BRAVEBEX.Diagrams
{
	/// <summary>
	/// Auto = Automatic position settings
	/// Manual = User settings only
	/// </summary>
	public enum PositionMode { Auto, Manual}
}
