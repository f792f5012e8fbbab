/// <summary>
/// Holds only a hint-type enum whose one value is None.
/// </summary>
public class HintManager
{
    public enum HintSpecialType
    {
        None
    }
}
