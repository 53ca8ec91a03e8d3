namespace OBTAVEL.IAP
{
    /// <summary> A product on sale, known to the store by its sku. </summary>
    public class ProductProperties
    {
        public readonly string sku;

        public ProductProperties(string sku)
        {
            this.sku = sku;
        }
    }
}
