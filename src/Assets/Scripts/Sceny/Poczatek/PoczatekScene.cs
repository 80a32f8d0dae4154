/// <summary>
/// Holds scene references; its OnBeforeEnter only returns -1.
/// </summary>
public class PoczatekScene : AdventureScene
{
	public PoczatekManager manager;

	public ViolettCage violett;

	public FairyCage fairy;

	public override int OnBeforeEnter(bool play)
	{
		return -1;
	}
}
