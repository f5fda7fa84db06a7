/// <summary>
/// Ranks wheel wedge values from low up to big.
/// </summary>
public enum WheelWedgeValue
{
	LOW,
	MEDIUM,
	HIGH,
	BIG
}
