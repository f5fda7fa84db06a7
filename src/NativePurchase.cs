/*
 * What the native store reports about one purchase: the product id (Sku), the store's token and
 * the app's package name, and on a failure the reason. AddStoreSpecificDataForValidation puts the
 * fields the server needs to check the purchase into the request parameters.
 */
using System.Collections.Generic;

public class NativePurchase
{
	public string Sku;
	public string Token;
	public string PackageName;
	public NativePurchaseErrorCode ErrorCode = NativePurchaseErrorCode.Not_An_Error;

	public NativePurchase(string sku, string token, string packageName)
	{
		Sku = sku;
		Token = token;
		PackageName = packageName;
	}

	public void AddStoreSpecificDataForValidation(ref Dictionary<string, object> parameters)
	{
		parameters["product_id"] = Sku;
		parameters["token"] = Token;
		parameters["package_name"] = PackageName;
	}

	public override string ToString()
	{
		return "{sku: " + Sku + ", token: " + Token + ", package_name: " + PackageName + "}";
	}
}
