/// <summary>
/// What the map animates when it opens; None is a plain opening.
/// </summary>
public enum MapParamType
{
    None,
    OpenScene,
    CloseScene,
    EndLevel,
    EndingAnirniq
}
