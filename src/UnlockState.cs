/// <summary>
/// Value record pairing a two-state availability with a quantity and an enabled flag.
/// </summary>
public struct UnlockState
{
	public AvailabilityStatus Availability;

	public int Quantity;

	public bool IsEnabled;

	public enum AvailabilityStatus
	{
		Unavailable = 0,
		Available = 1
	}
}
