/*
 * Holds a supported-product count and a fixed five-slot product-ID array.
 */
namespace ProductInfos
{
    internal class SupportedProductsInfo
    {
        public static int NumSupportedProduct = 1;
        public static string[] ProductID = new string[] { "1815", "-", "-", "-", "-" };
    }
}
