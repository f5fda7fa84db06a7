/*
 * Names the coupon kinds the store can apply, such as discount and bonus.
 */
using UnityEngine;

public enum CouponType
{
	first_time,
	bogo,
	discount,
	bonus,
	special
}
