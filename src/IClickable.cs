/// <summary>
/// An empty marker interface: implementing it adds no members to a type.
/// </summary>
public interface IClickable
{
}
