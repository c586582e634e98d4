/*
 * Results a dialog can report, from yes/no to rated or closed.
 */
using UnityEngine;


public enum AndroidDialogResult {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
