/*
 * Keeps the bundle version and product name as compile-time string constants.
 */
using UnityEngine;

public static class PlayerSettingsValue
{
	public const string BUNDLE_VERSION = "1.9";
	public const string PRODUCT_NAME = "スラマス";
}
