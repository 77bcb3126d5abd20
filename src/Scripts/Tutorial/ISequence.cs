/// <summary>
/// Playable sequence contract: an integer Type, a playing check, and start, over and done calls.
/// </summary>
public interface ISequence
{
    int Type { get; }

    bool IsPlaying();
    void PlayStart();
    void PlayOver();
    void Done();
}
