/// <summary>
/// An interface with one parameterless method, End, that returns nothing.
/// </summary>
public interface IStartEnd
{
    void End();
}
