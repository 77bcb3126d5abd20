/// <summary>
/// Key enum with the single member CLASS_PLAYER_CONTROLLER, valued 0.
/// </summary>
public enum EManagedClassKey
{
    CLASS_PLAYER_CONTROLLER = 0
}
