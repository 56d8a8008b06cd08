/// <summary>
/// Two compile-time string constants used as product ids.
/// </summary>
public static class StoreProductIds {
	public const string FirstProductId = "YOUR_PRODUCT_ID_1";
	public const string SecondProductId = "YOUR_PRODUCT_ID_2";
}
