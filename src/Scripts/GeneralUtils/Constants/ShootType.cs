/// <summary>
/// Integer codes 1 to 3 for shooting modes; no constant uses 0.
/// </summary>
public abstract class ShootType
{
    public const int NORMAL = 1;
    public const int RADIAL = 2;
    public const int SHAKE = 3;
}
