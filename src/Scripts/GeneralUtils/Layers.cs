/// <summary>
/// Keeps each layer in three parallel forms: its name string, its bit mask and its layer number.
/// Every Mask equals 1 shifted left by the matching Number, so editing one form means editing the
/// other two to keep them in step. Masks combine with bitwise OR into a multi-layer mask:
/// BULLETMask | ZOMBIEMask gives 256 + 1024 = 1280. Numbers 3, 6, 7 and 15 to 30 are left out.
/// DEBUGMask shifts into the sign bit, so its value is int.MinValue (-2147483648), and any mask
/// that includes it is negative.
/// </summary>
public abstract class Layers 
{
    public const string DEFAULT                 = "Default";
    public const string TRANSPARENTFX           = "TransparentFX";
    public const string IGNORE_RAYCAST          = "Ignore Raycast";
    public const string WATER                   = "Water";
    public const string UI                      = "UI";
    public const string BULLET                  = "Bullet";
    public const string SHIELD                  = "Shield";
    public const string ZOMBIE                  = "Zombie";
    public const string NOBOUNCE                = "NoBounce";
    public const string SLIME                   = "Slime";
    public const string FREEZE                  = "Freeze";
    public const string FLAME                   = "Flame";
    public const string DEBUG                   = "Debug";

    public const int DEFAULTMask                = 1 << 0;
    public const int TRANSPARENTFXMask          = 1 << 1;
    public const int IGNORE_RAYCASTMask         = 1 << 2;
    public const int WATERMask                  = 1 << 4;
    public const int UIMask                     = 1 << 5;
    public const int BULLETMask                 = 1 << 8;
    public const int SHIELDMask                 = 1 << 9;
    public const int ZOMBIEMask                 = 1 << 10;
    public const int NOBOUNCEMask               = 1 << 11;
    public const int SLIMEMask                  = 1 << 12;
    public const int FREEZEMask                 = 1 << 13;
    public const int FLAMEMask                  = 1 << 14;
    public const int DEBUGMask                  = 1 << 31;

    public const int DEFAULTNumber              = 0;
    public const int TRANSPARENTFXNumber        = 1;
    public const int IGNORE_RAYCASTNumber       = 2;
    public const int WATERNumber                = 4;
    public const int UINumber                   = 5;
    public const int BULLETNumber               = 8;
    public const int SHIELDNumber               = 9;
    public const int ZOMBIENumber               = 10;
    public const int NOBOUNCENumber             = 11;
    public const int SLIMENumber                = 12;
    public const int FREEZENumber               = 13;
    public const int FLAMENumber                = 14;
    public const int DEBUGNumber                = 31;
}
