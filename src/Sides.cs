/// <summary>
/// The two teams a networked spawn point can belong to.
/// </summary>
public enum Sides
{
	USA,
	ZSRR
}
