/// <summary>
/// Three scene names with values 0, 1 and 2 in declaration order.
/// </summary>
public enum ESceneName
{
    LOADING,
    TITLE,
    GAME_SCENE
}
