/// <summary>
/// Four named values, one for each alarm part.
/// </summary>
public enum AlarmParts
{
	SONAR,
	TORPEDO,
	BALAST,
	STEERING
}
