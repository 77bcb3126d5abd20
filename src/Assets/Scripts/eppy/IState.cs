/// <summary>
/// State contract with entry, exit and routine hooks, each handed the owner of type T.
/// </summary>
public interface IState<T>
{
    void OnEntry(T owner);
    void OnExit(T owner);
    void OnRoutine(T owner);
}
