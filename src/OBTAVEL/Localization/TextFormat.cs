namespace OBTAVEL.Localization
{
    /// <summary> Format of the localization text; Obsolete is the old CSV table. </summary>
    public enum TextFormat
    {
        Obsolete,
        json,
        xml
    }
}
