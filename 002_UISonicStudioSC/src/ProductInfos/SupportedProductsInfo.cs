namespace ProductInfos
{
    class SupportedProductsInfo
    {
        /// <summary>
        /// Matches the single ProductID entry that is not "-".
        /// </summary>
        public static int NumSupportedProduct = 1;
        public static string[] ProductID = new string[] { "1815", "-", "-", "-", "-" };
    }
}
