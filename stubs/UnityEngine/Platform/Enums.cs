// Stand-in for the UnityEngine enums the game names: KeyCode, SystemLanguage, RuntimePlatform, NetworkReachability, TextAnchor.
namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public enum SystemLanguage { English, Japanese, Korean, Unknown }

    public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
