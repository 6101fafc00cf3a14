// Stand-in for the billing plug-in GoogleIAB. It answers a purchase through PlayerPrefs "log", the channel that the
// game reads: unpaid ("sucerr"), unless a test has set paid, when it answers "suc" + the product.
using UnityEngine;

public static class GoogleIAB{
	public static bool paid;
	public static void purchaseProduct(string sku){PlayerPrefs.SetString("log",paid?"suc"+sku:"sucerr");}
}
