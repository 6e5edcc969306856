/// <summary>
/// Lets a caller show an object through one parameterless Show call.
/// </summary>
public interface IShowable
{
    void Show();
}
