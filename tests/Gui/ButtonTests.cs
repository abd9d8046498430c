/*
 * Checks the game's GUI buttons inside a GuiScene: a three-state texture button, a button that
 * hides while pressed, a radio button group and a race skill button. Each test gives the button a
 * mesh filter and renderer, subscribes to its events, then drives it either with one press stepped
 * frame by frame or with the Host's scripted "click" and "frames" commands. It then checks the
 * event order, the button state and the texture or material shown.
 */
using System;
using System.Collections.Generic;
using AssemblyCSharp;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Gui
{
	public class ButtonTests : GameTest
	{
		/// <summary>The sound repository the root scene holds (buttons play its click).</summary>
		static void Sounds()
		{
			// Activator.CreateInstance with nonPublic true can use AudioClip's non-public
			// constructor, giving the click sound a clip object.
			GuiScene.Add<AudioClipRepository>("AudioClipRepository", r => r.menu_buttonClick = (AudioClip)Activator.CreateInstance(typeof(AudioClip), true));
		}

		/// <summary>
		/// The mesh components are added before setup runs, so both setup and the button find a
		/// renderer to draw on.
		/// </summary>
		static T Drawn<T>(string name, Action<T> setup) where T : Component
		{
			return GuiScene.Add<T>(name, b =>
			{
				b.gameObject.AddComponent<MeshFilter>();
				b.gameObject.AddComponent<MeshRenderer>();
				setup(b);
			});
		}

		[Fact]
		public void AThreeStateButtonClicksOnAReleaseInsideCancelsOnARelaseOutsideAndTakesTwoQuickClicksAsADoubleClick()
		{
			GuiScene.Start();
			Texture2D normal = new Texture2D(4, 4), pressed = new Texture2D(4, 4);
			ThreeStateTextureButton button = Drawn<ThreeStateTextureButton>("StartGame", b =>
			{
				b.enabledImage = normal;
				b.clickedImage = pressed;
			});
			List<string> events = new List<string>();
			button.clicking += b => events.Add("clicking");
			button.clicked += b => events.Add("clicked");
			button.clickCanceled += b => events.Add("canceled");
			button.doubleClicked += b => events.Add("double");
			// Thirty idle frames come before each click sequence, so no earlier click is recent
			// when it starts.
			Host.Run("frames 30");

			// The press shows in the first frame (Clicked state, pressed texture); the release
			// lands in the second, giving clicking then clicked and the normal texture again.
			StandIn.Click(button.gameObject);
			StandIn.Frame();
			Assert.Equal(ButtonState.Clicked, button.ButtonState);
			Assert.Same(pressed, button.renderer.material.mainTexture);
			StandIn.Frame();
			Assert.Equal(new[] { "clicking", "clicked" }, events);
			Assert.Equal(ButtonState.Enabled, button.ButtonState);
			Assert.Same(normal, button.renderer.material.mainTexture);

			events.Clear();
			StandIn.Click(button.gameObject);
			StandIn.Frame();
			// Disabling the collider between press and release makes the release miss the button,
			// so it reports canceled instead of clicked.
			button.collider.enabled = false;
			StandIn.Frame();
			Assert.Equal(new[] { "clicking", "canceled" }, events);
			Assert.Equal(ButtonState.Enabled, button.ButtonState);

			events.Clear();
			button.collider.enabled = true;
			button.enableDoubleClick = true;
			Host.Run("frames 30");
			Host.Run("click StartGame");
			Host.Run("click StartGame");
			// The double click is reported after the first click's clicked and before the second
			// click's own clicking and clicked.
			Assert.Equal(new[] { "clicking", "clicked", "double", "clicking", "clicked" }, events);

			// two quick clicks far apart are two clicks
			events.Clear();
			Host.Run("frames 30");
			Host.Run("click StartGame");
			// Moving the button by one unit on each axis between two quick clicks is enough to
			// lose the double click.
			button.transform.position += new Vector3(1f, 1f, 0f);
			Host.Run("click StartGame");
			Assert.Equal(new[] { "clicking", "clicked", "clicking", "clicked" }, events);
		}

		[Fact]
		public void ATwoStateButtonHidesWhilePressedAndClicksOnRelease()
		{
			GuiScene.Start();
			// With HideWhenClicked the renderer is off while pressed and back on after the release
			// that counts the click.
			TwoStateHideButton pause = Drawn<TwoStateHideButton>("Pause", b => b.hideBehaviour = TwoStateHideButton.HideButtonBehaviour.HideWhenClicked);
			int clicks = 0;
			pause.clicked += b => clicks++;
			Host.Run("frames 1");

			StandIn.Click(pause.gameObject);
			StandIn.Frame();
			Assert.True(pause.isClicked);
			Assert.False(pause.renderer.enabled);
			StandIn.Frame();
			Assert.Equal(1, clicks);
			Assert.False(pause.isClicked);
			Assert.True(pause.renderer.enabled);
		}

		[Fact]
		public void ARadioButtonContainerKeepsTheClickedButtonDownAndTheOthersUp()
		{
			GuiScene.Start();
			Material normal = new Material(Shader.Find("Diffuse")), selected = new Material(Shader.Find("Diffuse"));
			GameObject tabs = new GameObject("Tabs");
			// The buttons are created and parented while Tabs is inactive, and Tabs is activated
			// only once the list holds all three.
			tabs.SetActive(false);
			RadioButtonGroupContainer container = tabs.AddComponent<RadioButtonGroupContainer>();
			foreach (string part in new[] { "BODY", "SHELL", "ADORNMENT" })
			{
				container.myRadioButtons.Add(Drawn<RadioButtonGroupButtonMaterial>(part, b =>
				{
					b.normalImage = normal;
					b.clickedImage = selected;
					b.disabledImage = normal;
					b.transform.parent = tabs.transform;
				}));
			}
			tabs.SetActive(true);
			List<string> chosen = new List<string>();
			container.OneOfMyButtonsClicked += b => chosen.Add(b.gameObject.name);
			Host.Run("frames 1");
			// Initialize does not raise OneOfMyButtonsClicked, since the chosen list later holds
			// only the two clicked names.
			container.Initialize(0);

			Host.Run("click SHELL");
			Assert.Equal(1, container.SelectedItemIndex);
			Assert.Equal(new[] { ButtonState.Enabled, ButtonState.Clicked, ButtonState.Enabled }, container.myRadioButtons.ConvertAll(b => b.ButtonState));
			// The selected button carries the clicked material and the others the normal one.
			Assert.Same(selected, container.myRadioButtons[1].renderer.sharedMaterial);
			Assert.Same(normal, container.myRadioButtons[0].renderer.sharedMaterial);

			Host.Run("click ADORNMENT");
			Assert.Equal(new[] { ButtonState.Enabled, ButtonState.Enabled, ButtonState.Clicked }, container.myRadioButtons.ConvertAll(b => b.ButtonState));
			Assert.Equal(new[] { "SHELL", "ADORNMENT" }, chosen);
		}

		[Fact]
		public void ARaceSkillButtonReportsItsNameOnReleaseUnlessPausedCoolingDownOrDisabled()
		{
			GuiScene.Start();
			Sounds();
			RaceSkillButton skill = GuiScene.Add<RaceSkillButton>("Skill1", b =>
			{
				b.myName = "Sprint";
				b.isEnabled = true;
			});
			List<string> used = new List<string>();
			// mouseRaceUp passes the button's myName, so the list records which skill was used.
			skill.mouseRaceUp += used.Add;
			Host.Run("frames 1");

			// Nothing is reported on the press frame, only on the release frame.
			StandIn.Click(skill.gameObject);
			StandIn.Frame();
			Assert.Empty(used);
			StandIn.Frame();
			Assert.Equal(new[] { "Sprint" }, used);

			// Paused, on cooldown or disabled, each click is dropped, leaving the single earlier
			// report.
			skill.IsPaused = true;
			Host.Run("click Skill1");
			skill.IsPaused = false;
			skill.OnCoolDown = true;
			Host.Run("click Skill1");
			skill.OnCoolDown = false;
			skill.isEnabled = false;
			Host.Run("click Skill1");
			Assert.Single(used);
		}
	}
}
