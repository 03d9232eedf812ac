/// <summary>
/// Implementers supply one parameterless Reset method that returns nothing.
/// </summary>
public interface ILockedPoolElement
{
	void Reset();
}
