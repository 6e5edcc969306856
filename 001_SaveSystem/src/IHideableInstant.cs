/// <summary>
/// Lets a caller hide an object at once through HideInstant.
/// </summary>
public interface IHideableInstant
{
    void HideInstant();
}
