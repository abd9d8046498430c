/*
 * Checks three dialogs. A DialogWindow answers OK or Cancel through its two atlas buttons. A
 * ConfirmWindow, built by the game from its object pools, turns touch handling off while shown and
 * removes its buttons after an answer. A SkillInfoDialog keeps a slider underneath from being
 * dragged until a touch hides it. Each test builds the pieces a dialog needs, runs frames so
 * animations finish, then clicks through the Host and checks visibility, collider state and the
 * answers recorded.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using AssemblyCSharp.UVUtils;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Gui
{
	public class DialogTests : GameTest
	{
		/// <summary>
		/// All three atlas positions are empty defaults; the button is parented under the dialog
		/// only after GuiScene.Add has built it.
		/// </summary>
		static ThreeStateUVButton DialogButton(string name, Transform dialog)
		{
			ThreeStateUVButton button = GuiScene.Add<ThreeStateUVButton>(name, b =>
			{
				b.gameObject.AddComponent<MeshFilter>();
				b.gameObject.AddComponent<MeshRenderer>();
				b.normalImage = new AtlasImagePosition();
				b.clickedImage = new AtlasImagePosition();
				b.disabledImage = new AtlasImagePosition();
			});
			button.transform.parent = dialog;
			return button;
		}

		[Fact]
		public void ADialogWindowAnswersOkOrCancelThroughItsButtons()
		{
			GuiScene.Start();
			DialogWindow dialog = GuiScene.Add<DialogWindow>("Dialog", d =>
			{
				d.gameObject.AddComponent<MeshFilter>();
				d.gameObject.AddComponent<MeshRenderer>();
				d.dialogAtlas = new DialogWindow.DialogAtlas();
				// The scale animation and the delay before buttons appear are why the test runs 15
				// frames before clicking.
				d.tweenScale = new Vector3(1f, 1f, 1f);
				d.scaleAnimationTime = 0.2f;
				d.timeToButtonShow = 0.3f;
				d.leftButton = DialogButton("LeftButton", d.transform);
				d.rightButton = DialogButton("RightButton", d.transform);
				d.textLabel = new GameObject("DialogText").AddComponent<TLabel>();
				d.textLabel.transform.parent = d.transform;
			});
			List<string> answers = new List<string>();
			// dialogResult is read when the event fires, so each entry records the result already
			// set by that answer.
			dialog.onLeftClicked += b => answers.Add("left " + dialog.dialogResult);
			dialog.onRightClicked += b => answers.Add("right " + dialog.dialogResult);
			Host.Run("frames 1");

			dialog.ShowDialog("Reset the game?", DialogWindow.DialogButtons.OkCancel);
			// Right after ShowDialog the buttons are still inactive; they appear only after the
			// delay.
			Assert.False(dialog.rightButton.gameObject.active);
			Host.Run("frames 15");
			Assert.True(dialog.renderer.enabled);
			Assert.Equal("Reset the game?", dialog.textLabel.Text);
			Host.Run("click RightButton");
			// Answering hides the dialog's renderer and deactivates its buttons.
			Assert.False(dialog.renderer.enabled);
			Assert.False(dialog.leftButton.gameObject.active);

			dialog.ShowDialog("Buy the Gold speed package?", DialogWindow.DialogButtons.OkCancel);
			Host.Run("frames 15");
			Host.Run("click LeftButton");
			Assert.Equal(new[] { "right Cancel", "left OK" }, answers);
		}

		[Fact]
		public void AConfirmWindowAnswersYesOrNoAndHoldsTheOtherTouchesMeanwhile()
		{
			// Host.Start is used here instead of GuiScene.Start, since ConfirmWindow builds its
			// own objects; the static pool dictionary is emptied as well as the singleton.
			Host.Start();
			// The object pools are a game singleton whose objects earlier tests' resets destroyed: start them anew.
			typeof(GameObjectRepository).GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			((IDictionary)typeof(GameObjectRepository).GetField("repository", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			List<bool> answers = new List<bool>();
			ConfirmWindow confirm = new ConfirmWindow("Do you really want to reset the game?");
			confirm.OnButtonClick += (window, result) => answers.Add(result);

			confirm.showConfirmDialog();
			// While the confirm window is shown, touch handling is off, yet its own buttons still
			// take the click; answering turns touch handling back on.
			Assert.False(TouchHandler.getInstance().enableTouchHandling);
			Host.Run("click ok_button");
			Assert.True(TouchHandler.getInstance().enableTouchHandling);
			// The answered window's buttons are gone from the scene.
			Assert.Null(GameObject.Find("ok_button"));

			confirm.showConfirmDialog();
			Host.Run("click cancel_button");
			Assert.Equal(new[] { true, false }, answers);

			// With one window at a time, the answer may open the next: the answered one is closed by then.
			ConfirmWindow.allowMultipleInstances(false);
			try
			{
				ConfirmWindow next = new ConfirmWindow("The game has been reset.");
				// The earlier handler that adds to answers stays subscribed, so this answer is
				// recorded too, but the test only checks that the next window opened.
				confirm.OnButtonClick += (window, result) => next.showConfirmDialog();
				confirm.showConfirmDialog();
				Host.Run("click ok_button");
				Assert.NotNull(GameObject.Find("ok_button"));
			}
			finally
			{
				ConfirmWindow.allowMultipleInstances(true);
			}
		}

		[Fact]
		public void ASkillInfoDialogTakesTheTouchesWhileShownAndATouchHidesIt()
		{
			GuiScene.Start();
			Transform content = new GameObject("Content").transform;
			// The slider placed under the dialog is the same setup SliderTests uses, whose
			// 160-pixel drag moves the content past 0.9.
			GuiScene.Add<DraggableSlider>("Slider", s =>
			{
				s.movableTransform = content;
				s.horizontalMovementEnabled = true;
				s.verticalMovementEnabled = false;
				s.maximumPosition = new Vector2(2f, 0f);
			});
			SkillInfoDialog dialog = GuiScene.Add<SkillInfoDialog>("SkillInfo", d =>
			{
				d.skillTurtle = new GameObject("Turtle");
				d.nameLabel = new GameObject("Name").AddComponent<TLabel>();
				d.descLabel = new GameObject("Description").AddComponent<TLabel>();
			});
			Host.Run("frames 1");

			dialog.ShowDialog("Sprint", "Runs faster.");
			// While the dialog is shown, the drag leaves the content at 0 and the dialog's
			// collider stays on.
			Host.Run("drag Slider 160 0");
			Assert.Equal(0f, content.localPosition.x);
			Assert.True(dialog.collider.enabled);

			// One click on the dialog hides it: its collider goes off and the name label's mesh
			// stops rendering, after which the same drag moves the content again.
			Host.Run("click SkillInfo");
			Assert.False(dialog.collider.enabled);
			Assert.False(dialog.nameLabel.getMeshBuilderObject().renderer.enabled);
			Host.Run("drag Slider 160 0");
			Assert.True(content.localPosition.x > 0.9f);
		}
	}
}
