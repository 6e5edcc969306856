/// <summary>
/// What a dialogue line does to its token. None comes first, so a line built with default(LineData)
/// has no token action.
/// </summary>
public enum TokenActionType
{
    None,
    Add,
    AddCross,
    AddShard,
    Remove
}
