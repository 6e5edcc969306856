/// <summary>
/// Lets a caller hide an object through one parameterless Hide call.
/// </summary>
public interface IHideable
{
    void Hide();
}
