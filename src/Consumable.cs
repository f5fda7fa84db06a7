/*
 * Names the kinds of goods a purchase can grant, from credits to subscriptions.
 */
using UnityEngine;

public enum Consumable
{
	credits,
	powerups,
	keys,
	eggs,
	powerspins,
	coupons,
	bundles,
	special,
	subscription,
	sale
}
