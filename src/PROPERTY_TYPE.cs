/// <summary>
/// Submarine properties; each value is a row of BY_SubmarineInfo's property tables.
/// </summary>
public enum PROPERTY_TYPE
{
}
