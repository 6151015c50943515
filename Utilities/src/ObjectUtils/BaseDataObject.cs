namespace ObjectUtils
{
    /// <summary>
    /// Common base of the data objects (AppLicence); it holds no members of its own.
    /// </summary>
    public class BaseDataObject
    {
    }
}
