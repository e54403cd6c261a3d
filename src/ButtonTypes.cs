/// <summary>
/// Three-value enum; NotDefined is 0, so it is the default value.
/// </summary>
public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next
}
