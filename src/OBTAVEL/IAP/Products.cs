namespace OBTAVEL.IAP
{
    /// <summary> The products the game sells. </summary>
    public static class Products
    {
        /// <summary> Turns the ads off. </summary>
        public static readonly ProductProperties SKU_ADMOB = new ProductProperties("admob");
    }
}
