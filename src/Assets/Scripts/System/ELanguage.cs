/// <summary>
/// Language choice whose only member, Kor, takes Constants.LANGUAGE_REGION_KR as its value.
/// </summary>
public enum ELanguage
{
    Kor = Constants.LANGUAGE_REGION_KR
}
