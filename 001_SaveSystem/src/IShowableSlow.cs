/// <summary>
/// Lets a caller show an object through ShowSlow, apart from Show.
/// </summary>
public interface IShowableSlow
{
    void ShowSlow();
}
