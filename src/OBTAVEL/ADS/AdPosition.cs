namespace OBTAVEL.ADS
{
    /// <summary> Where a banner sits on the screen; Undefined means "no override". </summary>
    public enum AdPosition
    {
        Undefined,
        Top_Left,
        Top_Centered,
        Top_Right,
        Middle_Left,
        Middle_Centered,
        Middle_Right,
        Bottom_Left,
        Bottom_Centered,
        Bottom_Right
    }
}
