/*
 * Purchase states: purchased, canceled, refunded; purchased is the default zero value.
 */
using UnityEngine;

public enum GooglePurchaseState {
	PURCHASED,
	CANCELED,
	REFUNDED
		
}
