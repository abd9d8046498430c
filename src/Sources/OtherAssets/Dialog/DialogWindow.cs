/*
 * Shows a popup window that grows from a point with an elastic tween, writes its label once the
 * scale passes a threshold, and reveals one or two buttons after a countdown. ShowDialog sets
 * textures, button layout, the touch whitelist and click subscriptions, and Update then drives the
 * delayed label and button reveal each frame. A click stores a DialogResult, and CloseDialog hides
 * the window and fires dialogEnded with it before the per-button onLeftClicked or onRightClicked
 * callback runs. Showing again while already open first drops the previous subscriptions and
 * whitelist.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp.UVUtils;
using UnityEngine;

public class DialogWindow : MonoBehaviour
{
	public UVMapper UVmapper = new UVMapper();
	public ThreeStateUVButton leftButton;
	public ThreeStateUVButton rightButton;
	public TLabel textLabel;
	public DialogAtlas dialogAtlas;
	public Vector3 tweenScale;
	public float scaleAnimationTime;
	public float timeToButtonShow;
	public DialogResult dialogResult;
	/// <summary>
	/// Set by ShowDialog; Update clears it once the buttons have been activated.
	/// </summary>
	private bool doRefreshButtons;
	/// <summary>
	/// False means the label still has to be written; Update sets it back to true once the window
	/// has grown large enough.
	/// </summary>
	private bool doRefreshLabel = true;
	private DialogButtons dialogButtons;
	private DialogEnded endEventHandler;
	private string labelText;

	private Vector3 btnLeftInitLocalPosition;
	private bool isShowing;

	private Vector3 ScaleDownSize
	{
		get
		{
			// One thousandth of the target scale, e.g. tweenScale (2, 2, 1) gives (0.002, 0.002,
			// 0.001), so the window starts and ends as a near point.
			return new Vector3(tweenScale.x * 0.001f, tweenScale.y * 0.001f, tweenScale.z * 0.001f);
		}
	}

	private void Start()
	{
		// Cached so two-button layouts can put the left button back after single-button layouts
		// moved it to the window centre.
		btnLeftInitLocalPosition = leftButton.transform.localPosition;
	}

	public void ShowDialog(string text, DialogButtons buttons)
	{
		if (isShowing)
		{
			// Drops the old left and right handlers and the previous whitelist before this showing
			// adds its own.
			UnsubscribeEvents();
			TouchHandler.getInstance().ClearWhiteList();
			textLabel.getMeshBuilderObject().renderer.enabled = false;
		}
		isShowing = true;
		dialogButtons = buttons;

		doRefreshButtons = true;
		EnableWindow(true);
		InitTextures(buttons);
		TouchHandler.getInstance().enableTouchHandling = true;
		TouchHandler.getInstance().AddToWhiteList(new List<GameObject> {
			leftButton.gameObject,
			rightButton.gameObject
		});

		SubscribeEvents(buttons);

		TweenScaleWindow();

		labelText = text;
		// Arms Update to write the label only after the scale tween has grown the window.
		doRefreshLabel = false;

		// Both buttons stay hidden until Update's countdown reaches zero and ButtonActivity turns
		// the needed ones on.
		leftButton.gameObject.active = false;
		rightButton.gameObject.active = false;
	}

	public void ShowDialog(DialogEnded endedEventHandler, string text, DialogButtons buttons)
	{
		// Must run before endEventHandler is replaced, because UnsubscribeEvents removes whatever
		// handler that field currently holds.
		if (isShowing)
			UnsubscribeEvents();
		endEventHandler = endedEventHandler;
		ShowDialog(text, buttons);
	}

	public void CloseDialog()
	{
		// Copied first because UnsubscribeEvents removes endEventHandler; the copied delegate
		// still holds it, so that handler still receives the result.
		DialogEnded ended = dialogEnded;
		UnsubscribeEvents();
		TouchHandler.getInstance().ClearWhiteList();
		EnableWindow(false);
		textLabel.getMeshBuilderObject().renderer.enabled = false;
		isShowing = false;
		if (ended != null)
			ended(dialogResult);
	}

	private void TweenScaleWindow()
	{
		// iTween then grows the window to tweenScale and calls ShowEmitters by name on the same
		// object when it finishes.
		transform.localScale = ScaleDownSize;

		//imitate objects appearing from point
		iTween.ScaleTo(gameObject,
		               iTween.Hash("scale", tweenScale,
		                           "time", scaleAnimationTime,
		                           "easeType", iTween.EaseType.easeInOutElastic,
		                           "oncompletetarget", gameObject,
		                           "oncomplete", "ShowEmitters"));
	}

	private void Update()
	{
		if (!doRefreshLabel)
		{
			//finished scalling
			if (transform.localScale.x > 0.4f)
			{
				doRefreshLabel = true;
				InitLabel(labelText);
				ShowEmitters();
			}
		}

		if (doRefreshButtons)
		{
			// Counts down the serialized field itself, and the buttons appear on the first frame
			// it drops below zero.
			timeToButtonShow -= Time.deltaTime;
			if (timeToButtonShow < 0f)
			{
				ButtonActivity(dialogButtons);
				doRefreshButtons = false;
			}
		}
	}

	private void InitLabel(string text)
	{
		textLabel.Text = text;
		textLabel.forceRedrawImmediate();
		textLabel.getMeshBuilderObject().renderer.enabled = true;
	}

	private void ShowEmitters()
	{
		foreach (Transform child in transform)
		{
			// Only children with a particle emitter are touched, so other children keep the state
			// EnableWindow gave them.
			if (child.particleEmitter != null)
			{
				child.gameObject.active = true;
				child.particleEmitter.enabled = true;
			}
		}
	}

	private void ButtonActivity(DialogButtons buttons)
	{
		switch (buttons)
		{
			case DialogButtons.OkCancel:
				leftButton.gameObject.active = true;
				leftButton.Refresh();

				rightButton.gameObject.active = true;
				rightButton.Refresh();
				break;
			case DialogButtons.LeftRightCustom:
				leftButton.gameObject.active = true;
				leftButton.Refresh();

				rightButton.gameObject.active = true;
				rightButton.Refresh();
				break;
			case DialogButtons.OK:
				leftButton.gameObject.active = true;
				leftButton.Refresh();
				break;
			case DialogButtons.LeftCustom:
				leftButton.gameObject.active = true;
				leftButton.Refresh();
				break;
		}
	}

	private void InitTextures(DialogButtons buttons)
	{
		// Background UVs are recalculated on every showing.
		UVmapper.RecalculateUVs(dialogAtlas.background, GetComponent<MeshFilter>().mesh, gameObject);
		switch (buttons)
		{
			case DialogButtons.OkCancel:
				leftButton.normalImage = dialogAtlas.okButtonNormal;
				leftButton.clickedImage = dialogAtlas.okButtonClicked;
				leftButton.transform.localPosition = btnLeftInitLocalPosition;
                 
				rightButton.normalImage = dialogAtlas.cancelButtonNormal;
				rightButton.clickedImage = dialogAtlas.cancelButtonClicked;
				break;
			case DialogButtons.LeftRightCustom:
				// Custom layouts keep whatever images the caller assigned and only restore the
				// left button position.
				leftButton.transform.localPosition = btnLeftInitLocalPosition;
				break;
			case DialogButtons.OK:
				leftButton.normalImage = dialogAtlas.okButtonNormal;
				leftButton.clickedImage = dialogAtlas.okButtonClicked;

				// Centres the lone button horizontally on the window in world space, keeping its
				// own y and z.
				leftButton.transform.position = new Vector3(transform.position.x, leftButton.transform.position.y,
				                                            leftButton.transform.position.z);
				break;
			case DialogButtons.LeftCustom:
				leftButton.transform.position = new Vector3(transform.position.x, leftButton.transform.position.y,
				                                            leftButton.transform.position.z);
				break;
		}
	}

	private void SubscribeEvents(DialogButtons buttons)
	{
		dialogEnded += endEventHandler;

		leftButton.clicked += OnLeftButtonClicked;

		// The right button is only listened to in two-button layouts; removing a handler that was
		// never added is a no-op in C#.
		if (buttons == DialogButtons.LeftRightCustom || buttons == DialogButtons.OkCancel)
		{
			rightButton.clicked += OnRightButtonClicked;
		}
	}

	private void UnsubscribeEvents()
	{
		dialogEnded -= endEventHandler;
		leftButton.clicked -= OnLeftButtonClicked;
		rightButton.clicked -= OnRightButtonClicked;
	}

	public event DialogEnded dialogEnded;

	private void OnLeftButtonClicked(BaseThreeStateButton btn)
	{
		// OK layouts map the left button to OK and custom layouts map it to Left.
		if (dialogButtons == DialogButtons.OK || dialogButtons == DialogButtons.OkCancel)
		{
			dialogResult = DialogResult.OK;
		}
		else if (dialogButtons == DialogButtons.LeftRightCustom || dialogButtons == DialogButtons.LeftCustom)
		{
			dialogResult = DialogResult.Left;
		}

		// Closing comes first, so dialogEnded has already fired when onLeftClicked runs.
		CloseDialog();
		if (onLeftClicked != null)
			onLeftClicked(btn);
	}

	private void OnRightButtonClicked(BaseThreeStateButton btn)
	{
		if (dialogButtons == DialogButtons.OK || dialogButtons == DialogButtons.OkCancel)
		{
			dialogResult = DialogResult.Cancel;
		}
		else if (dialogButtons == DialogButtons.LeftRightCustom)
		{
			dialogResult = DialogResult.Right;
		}

		CloseDialog();
		if (onRightClicked != null)
			onRightClicked(btn);
	}

	private void EnableWindow(bool enable)
	{
		Debug.Log("Setting renderer" + enable);
		renderer.enabled = enable;
		// Emitters are stopped and cleared even when enabling; ShowEmitters restarts them once the
		// window has grown.
		foreach (Transform child in transform)
		{
			if (child.particleEmitter != null)
			{
				child.particleEmitter.enabled = false;
				child.particleEmitter.ClearParticles();
			}
			child.gameObject.active = enable;
		}

		if (!enable)
			transform.localScale = ScaleDownSize;
	}

	public enum DialogResult
	{
		OK,
		Cancel,
		Left,
		Right
	}

	public delegate void DialogEnded(DialogResult result);

	public enum DialogButtons
	{
		OK,
		OkCancel,
		LeftRightCustom,
		LeftCustom
	}

	/// <summary>
	/// Invoked after CloseDialog, with the button that was clicked.
	/// </summary>
	public System.Action<BaseThreeStateButton> onLeftClicked;
	public System.Action<BaseThreeStateButton> onRightClicked;

	//buttons atlas positions
	[Serializable]
	public class DialogAtlas
	{

		public readonly AtlasImagePosition okButtonNormal = new AtlasImagePosition
		{
			XPos = 446,
			YPos = 503,
			Width = 434,
			Height = 131
		};
		/// <summary>
		/// Clicked images set no XPos, so they keep the field's default and differ from the normal
		/// image only in x.
		/// </summary>
		public readonly AtlasImagePosition okButtonClicked = new AtlasImagePosition
		{
			YPos = 503,
			Width = 434,
			Height = 131
		};
		public readonly AtlasImagePosition cancelButtonNormal = new AtlasImagePosition
		{
			XPos = 446,
			YPos = 639,
			Width = 434,
			Height = 131
		};
		public readonly AtlasImagePosition cancelButtonClicked = new AtlasImagePosition
		{
			YPos = 639,
			Width = 434,
			Height = 131,
		};
		public readonly AtlasImagePosition storeButtonNormal = new AtlasImagePosition
		{
			XPos = 446,
			YPos = 778,
			Width = 434,
			Height = 131
		};
		public readonly AtlasImagePosition storeButtonClicked = new AtlasImagePosition
		{
			YPos = 778,
			Width = 434,
			Height = 131
		};

		public readonly AtlasImagePosition background = new AtlasImagePosition
		{
			Width = 1023,
			Height = 500
		};
	}

}
