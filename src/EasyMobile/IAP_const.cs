namespace EasyMobile
{
    /// <summary>
    /// Names of all products available in the default IAP catalog.
    /// They are listed here as connstants so you can easily reference those products
    /// from your codes.
    /// </summary>
    public static class EM_IAPConstants
    {
        /// <summary>
        /// Each value must match a product name in the IAP catalog exactly, including spaces.
        /// </summary>
        public const string Product_200_BM = "200 BM";
        public const string Product_400_BM = "400 BM";
        public const string Product_1600_BM = "1600 BM";
        public const string Product_3200_BM = "3200 BM";
        public const string Product_800_BM = "800 BM";
    }

    /// <summary>
    /// Prefined IAP stores.
    /// </summary>
    public enum IAPStore
    {
        /// <summary>
        /// Values follow declaration order, so inserting an entry shifts every later value.
        /// </summary>
        AmazonApps,
        AppleAppStore,
        GooglePlay,
        MacAppStore,
        SamsungApps,
        WindowsStore,
    }

    /// <summary>
    /// Pre-defined Android stores.
    /// </summary>
    public enum IAPAndroidStore
    {
        GooglePlay,
        AmazonAppStore,
        SamsungApps,
        /// <summary>
        /// 3 is also the value a store added after SamsungApps would get by default, so any new
        /// entry there needs an explicit number.
        /// </summary>
        NotSpecified = 3
    }

    /// <summary>
    /// Pre-defined IAP product types.
    /// </summary>
    public enum IAPProductType
    {
        Consumable,
        NonConsumable,
        Subscription,
    }
}
