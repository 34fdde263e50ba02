// Stand-in for Unity IAP's Product and ProductMetadata (only the price text is read).
namespace UnityEngine.Purchasing
{
    public class Product
    {
        public ProductMetadata metadata { get; private set; }

        public Product(ProductMetadata metadata)
        {
            this.metadata = metadata;
        }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string localizedPriceString)
        {
            this.localizedPriceString = localizedPriceString;
        }
    }
}
