/*
 * Marked Serializable so Unity's serializers can read and write its four public fields.
 */
using System;

[Serializable]
public class VersionData
{
    public int version;
    public string game_url;
    public int payment_log;
    public int forced;
}
