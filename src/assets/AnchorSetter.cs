/*
 * Lets the alignment of its own transform be requested by setting a flag, also in the editor; the
 * next Update then centers it through TransformUtils along the axis chosen in anchor.
 */
using UnityEngine;
using AssemblyCSharp;

[ExecuteInEditMode]
public class AnchorSetter : MonoBehaviour {
	public Anchor anchor;

	public bool doRefresh = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (doRefresh) {
			Reposition();
			// Clearing the flag makes each request realign only once, instead of on every frame.
			doRefresh = false;
		}
	}

	public enum Anchor {
		CenterVertical,
		CenterHorizontal
	}

	void Reposition() {
		switch (anchor) {
		case Anchor.CenterHorizontal:
			TransformUtils.AlignTransform(transform, TransformUtils.Alignment.CenterHorizontal);
			break;

		case Anchor.CenterVertical:
			TransformUtils.AlignTransform(transform, TransformUtils.Alignment.CenterVertical);
			break;
		}
	}
}
