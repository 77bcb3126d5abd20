/// <summary>
/// Integer codes where TRUE is 0 and FALSE is 1, the reverse of the usual order.
/// </summary>
public abstract class TextColorActivity 
{
	public const int TRUE = 0;
	public const int FALSE = 1;
}
