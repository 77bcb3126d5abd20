/// <summary>
/// Holds one current state for an owner: Transition runs OnExit on the old state, keeps it as
/// prevState, then enters the new one. Routine ticks the current state, and null states are
/// skipped.
/// </summary>
public class StateMachine<T> where T : class
{
    public T owner { get; private set; }
    public IState<T> currentState { get; set; }
    public IState<T> prevState { get; set; }

    public StateMachine(T owner)
    {
        this.owner = owner;
    }

    public void Transition(IState<T> state)
    {
        prevState = currentState;
        prevState?.OnExit(owner);

        currentState = state;
        currentState?.OnEntry(owner);
    }

    public void Routine()
    {
        currentState?.OnRoutine(owner);
    }
}
