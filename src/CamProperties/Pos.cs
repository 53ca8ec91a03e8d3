namespace CamProperties
{
    /// <summary> The axis a CamSize.CamProperties move goes along. </summary>
    public enum Pos
    {
        X,
        Y
    }
}
