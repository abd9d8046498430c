/*
 * Checks draggable sliders through the Host's scripted "drag" and "frames" commands. One test
 * covers how far a drag moves the content, how it coasts and springs back to its limits, and how
 * Reset restores the first limits. Another covers how TouchHandler's white list and enable switch
 * keep touches away. The last covers how a HighlightingSlider centres, scales and reports the card
 * nearest the screen centre after release.
 */
using System.Collections.Generic;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Gui
{
	public class SliderTests : GameTest
	{
		/// <summary>
		/// Horizontal only, from the default minimum 0 to maximum 2, with momentum cut by 10 per
		/// second.
		/// </summary>
		static DraggableSlider HorizontalSlider(Transform content)
		{
			return GuiScene.Add<DraggableSlider>("Slider", s =>
			{
				s.movableTransform = content;
				s.horizontalMovementEnabled = true;
				s.verticalMovementEnabled = false;
				s.maximumPosition = new Vector2(2f, 0f);
				s.mitigation = new Vector3(10f, 10f, 0f);
			});
		}

		[Fact]
		public void ADragMovesTheSliderAndItSpringsBackInsideItsLimits()
		{
			GuiScene.Start();
			Transform content = new GameObject("Content").transform;
			DraggableSlider slider = HorizontalSlider(content);
			Host.Run("frames 1");

			// A 160-pixel drag leaves the content between 0.9 and 1, and HorizontalPosition is
			// that x over the range 2, so 0.45 to 0.5.
			Host.Run("drag Slider 160 0");
			Host.Run("frames 30");
			Assert.InRange(content.localPosition.x, 0.9f, 1f);
			Assert.InRange(slider.HorizontalPosition, 0.45f, 0.5f);

			// A long drag may carry the content past its maximum (above 2.5), and 60 frames later
			// it has settled back on exactly 2.
			Host.Run("drag Slider 400 0");
			Assert.True(content.localPosition.x > 2.5f, "dragged past the maximum: " + content.localPosition.x);
			Host.Run("frames 60");
			Assert.Equal(2f, content.localPosition.x, 4);

			// limits moved at run time (as the skirmish map slider's are): Reset goes back to the first ones and their minimum
			slider.minimumPosition = new Vector2(1f, 0f);
			slider.Reset();
			Assert.Equal(0f, content.localPosition.x);
			Assert.Equal(0f, slider.minimumPosition.x);
		}

		[Fact]
		public void TouchesDoNotReachASliderOutsideTheWhiteListOrWhileTouchHandlingIsOff()
		{
			GuiScene.Start();
			Transform content = new GameObject("Content").transform;
			HorizontalSlider(content);
			Host.Run("frames 1");
			TouchHandler touch = TouchHandler.getInstance();

			// A white list holding any other object keeps the drag from the slider, and so does
			// turning touch handling off.
			touch.AddToWhiteList(new GameObject("DialogButton"));
			Host.Run("drag Slider 160 0");
			Assert.Equal(0f, content.localPosition.x);

			touch.ClearWhiteList();
			touch.enableTouchHandling = false;
			Host.Run("drag Slider 160 0");
			Assert.Equal(0f, content.localPosition.x);

			touch.enableTouchHandling = true;
			Host.Run("drag Slider 160 0");
			Assert.True(content.localPosition.x > 0.9f);
		}

		[Fact]
		public void AHighlightingSliderCentresTheItemNearestTheMiddleWhenReleased()
		{
			// GuiScene.Start returns the scene camera, which the highlighter uses to find the
			// horizontal screen centre.
			Camera camera = GuiScene.Start();
			Transform content = new GameObject("Cards").transform;
			List<GameObject> cards = new List<GameObject>();
			for (int i = 0; i < 3; i++)
			{
				GameObject card = new GameObject("Card" + i);
				card.transform.parent = content;
				// Cards sit at x 0, 2 and 4 inside the content, and the minimum of -4 lets the
				// last one reach the centre.
				card.transform.localPosition = new Vector3(2f * i, 0f, 0f);
				cards.Add(card);
			}
			HighlightingSlider slider = GuiScene.Add<HighlightingSlider>("CardSlider", s =>
			{
				s.movableTransform = content;
				s.horizontalMovementEnabled = true;
				s.verticalMovementEnabled = false;
				s.minimumPosition = new Vector2(-4f, 0f);
				s.mitigation = new Vector3(10f, 10f, 0f);
				s.highlighter.centerCalculatorCamera = camera;
				s.highlighter.centerCalculationMode = HighlightingSlider.Highlighter.CenterCalculationMode.HorizontalScreenCentered;
			});
			slider.Items = cards;
			List<GameObject> activated = new List<GameObject>();
			slider.activeChanged += activated.Add;
			Host.Run("frames 1");

			// Dragging 350 pixels left then releasing lets the slider settle on the middle card:
			// it alone is reported active, sits at world x 0 and is scaled to 1.1.
			Host.Run("drag CardSlider -350 0");
			Host.Run("frames 60");

			Assert.Equal(new[] { cards[1] }, activated);
			Assert.Equal(0f, cards[1].transform.position.x, 3);
			Assert.Equal(1.1f, cards[1].transform.localScale.x, 3);
		}
	}
}
