/*
 * Outcomes of an image post, with RESULT_OK as the zero value.
 */
using UnityEngine;
using UnionAssets.FLE;




public enum InstagramPostResult {
	RESULT_OK,
	NO_APPLICATION_INSTALLED,
	USER_CANCELLED,
	SYSTEM_VERSION_ERROR,
	INTERNAL_EXCEPTION
}
