/*
 * Runs a fixed tutorial as one coroutine, Ablauf, started in Start. Ablauf chains ShowNewText,
 * which swaps the caption in ausgabe by fading its alpha out and back in through ShowText, and
 * FadeGameObject, which fades the sprites of an object and its children. It shows the branch being
 * pulled with physics paused, waits until plane_script reports its flights finished, then loads
 * the Options scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_Ablauf : MonoBehaviour {
	public GameObject plane, straw, tree, pointer, ast;
	public Transform tstraw, ttree, tpointer;
	public Text ausgabe;
	public Tutorial_Flugzeug plane_script;
	void Start () {
		// The coroutine runs up to its first wait before the next line executes, so the objects
		// are hidden before any of them is shown.
		StartCoroutine (Ablauf());
		pointer.SetActive (false); tree.SetActive (false); straw.SetActive (false); plane.SetActive (false);
	}
	
	IEnumerator Ablauf() {
		yield return StartCoroutine (ShowNewText("The aim of the game is to prevent the biplane\n is flying in your straw stock."));
		straw.SetActive (true);
		yield return StartCoroutine (FadeGameObject (tstraw, true));
		yield return new WaitForSeconds(2);
		yield return StartCoroutine (ShowNewText("For this is fortunately,\n a tree right in front of your straw bales."));
		tree.SetActive (true);
		yield return StartCoroutine (FadeGameObject (ttree, true));
		yield return new WaitForSeconds(2);
		yield return StartCoroutine (ShowNewText("In the tree, you can use the branch\nto propel the biplane through your straw."));
		pointer.SetActive (true);
		yield return StartCoroutine (FadeGameObject (tpointer, true));
		// Physics is paused so the spring doesn't fight the scripted pull; 20 steps of 0.05 lower
		// the branch 1 unit over about a second.
		ast.GetComponent<Rigidbody2D> ().isKinematic = true;
		ast.GetComponent<SpringJoint2D> ().enabled = false;
		for(int i = 0 ; i < 20 ; i ++) {
			pointer.transform.position -= new Vector3 (0, .05f, 0);
			ast.transform.position -= new Vector3 (0, .05f, 0);
			yield return new WaitForSeconds(.05f);
		}
		yield return StartCoroutine (FadeGameObject (tpointer, false));
		// Restoring physics lets the spring joint act on the lowered branch.
		ast.GetComponent<Rigidbody2D> ().isKinematic = false;
		ast.GetComponent<SpringJoint2D> ().enabled = true;
		pointer.SetActive (false);
		yield return StartCoroutine (ShowNewText("Now you can try the biplane to throw it up yourself."));
		// Not awaited, so the straw fade-out overlaps the following two-second wait.
		StartCoroutine (FadeGameObject (tstraw, false));
		yield return new WaitForSeconds(2);
		plane.SetActive (true);
		// Polled every two seconds; the tutorial stays here until the plane finishes.
		while(!plane_script.GetFlyFinished())
			yield return new WaitForSeconds (2);
		yield return StartCoroutine (ShowNewText("Now you can start yourself and play a game :-)"));
		yield return new WaitForSeconds (5);
		Application.LoadLevel ("Options");
	}

	/// <summary>
	/// Takes about 4 seconds per caption: 2 s wait, 0.5 s fade-out, 1 s gap, 0.5 s fade-in.
	/// </summary>
	IEnumerator ShowNewText(string text) {
		yield return new WaitForSeconds (2);
		yield return StartCoroutine(ShowText(false));
		ausgabe.text = text;
		yield return new WaitForSeconds (1);
		yield return StartCoroutine(ShowText(true));
	}

	/// <summary>
	/// Alpha moves by ten relative steps of 0.1, so the caption must start fully opaque or
	/// transparent to end at the other extreme.
	/// </summary>
	IEnumerator ShowText(bool fadeIn) {
		if(fadeIn) {
			for(int i = 0 ; i < 10 ; i ++) {
				ausgabe.color = ausgabe.color + new Color (0, 0, 0, 0.1f);
				yield return new WaitForSeconds (0.05f);
			}
		} else {
			for(int i = 0 ; i < 10 ; i ++) {
				ausgabe.color = ausgabe.color - new Color (0, 0, 0, 0.1f);
				yield return new WaitForSeconds (0.05f);
			}
		}
	}

	/// <summary>
	/// Iterating a Transform visits only its direct children, so deeper sprites are not faded;
	/// alpha is reset to 0 or 1 first so the ten 0.1 steps cross the full range.
	/// </summary>
	IEnumerator FadeGameObject(Transform gobj, bool fadeIn) {
		List<SpriteRenderer> gameobjs = new List<SpriteRenderer> ();
		if (gobj.gameObject.GetComponent<SpriteRenderer> () != null) {
			gameobjs.Add(gobj.gameObject.GetComponent<SpriteRenderer> ());
		}
		foreach (Transform gmobj in gobj) {
			if (gmobj.gameObject.GetComponent<SpriteRenderer> () != null) {
				gameobjs.Add (gmobj.gameObject.GetComponent<SpriteRenderer> ());
			}
		}
		foreach (SpriteRenderer spr in gameobjs) {
			spr.color = new Color (spr.color.r, spr.color.g, spr.color.b, fadeIn ? 0 : 1);
		}
		for (int i = 0; i < 10; i++) {
			foreach(SpriteRenderer spr in gameobjs)
				if (fadeIn)
					spr.color += new Color (0, 0, 0, 0.1f);
				else
					spr.color -= new Color (0, 0, 0, 0.1f);
			yield return new WaitForSeconds (.05f);
		}
	}

	void Update () {
		
	}
}
