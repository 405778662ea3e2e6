/// <summary>
/// Kinds of event a tank passes to its callback; FIRE is the only one.
/// </summary>
public enum TK_EVENT
{
	FIRE,
}
