/// <summary>
/// Body part names; ALL sits between RARM and LLEG, so its value is 3.
/// </summary>
public enum BodyPart
{
    HEAD,
    LARM,
    RARM,
    ALL,
    LLEG,
    RLEG,
    UPPERSPINE
}
