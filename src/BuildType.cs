/// <summary>
/// Three build modes valued 0 to 2; None, as zero, is the default.
/// </summary>
public enum BuildType
{
    None = 0,
    Delete = 1,
    Build = 2,
}
