/// <summary>
/// Tip choice where NONE is 0, and INDEX1 and INDEX2 are 1 and 2.
/// </summary>
public enum EArmoryTipIndex
{
    NONE,
    INDEX1,
    INDEX2
}
