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
		/// <summary>A toggle button with its "on" and "off" visuals (each drawn by a renderer).</summary>
		static ToggleButtonBehaviour Toggle(string name, Transform parent)
		{
			ToggleButtonBehaviour toggle = GuiScene.Add<ToggleButtonBehaviour>(name, t =>
			{
				t.on = Visual("on", t.transform);
				t.off = Visual("off", t.transform);
			});
			toggle.transform.parent = parent;
			return toggle;
		}

		static GameObject Visual(string name, Transform parent)
		{
			GameObject visual = new GameObject(name);
			visual.AddComponent<MeshRenderer>();
			visual.transform.parent = parent;
			return visual;
		}

		/// <summary>The sound repository the root scene holds (buttons play its click).</summary>
		static void Sounds()
		{
			GuiScene.Add<AudioClipRepository>("AudioClipRepository", r => r.menu_buttonClick = (AudioClip)Activator.CreateInstance(typeof(AudioClip), true));
		}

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
			Host.Run("frames 30");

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
			Assert.Equal(new[] { "clicking", "clicked", "double", "clicking", "clicked" }, events);
		}

		[Fact]
		public void ATwoStateButtonHidesWhilePressedAndClicksOnRelease()
		{
			GuiScene.Start();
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
			container.Initialize(0);

			Host.Run("click SHELL");
			Assert.Equal(1, container.SelectedItemIndex);
			Assert.Equal(new[] { ButtonState.Enabled, ButtonState.Clicked, ButtonState.Enabled }, container.myRadioButtons.ConvertAll(b => b.ButtonState));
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
			skill.mouseRaceUp += used.Add;
			Host.Run("frames 1");

			StandIn.Click(skill.gameObject);
			StandIn.Frame();
			Assert.Empty(used);
			StandIn.Frame();
			Assert.Equal(new[] { "Sprint" }, used);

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

		[Fact]
		public void AButtonBehaviourClicksOnTheReleaseAndIsNotLeftLit()
		{
			GuiScene.Start();
			Sounds();
			ButtonBehaviour button = GuiScene.Add<ButtonBehaviour>("LevelUp", b =>
			{
				b.plain = Visual("plain", b.transform);
				b.highlight = Visual("highlight", b.transform);
			});
			int clicks = 0;
			button.clicked += b => clicks++;
			Host.Run("frames 1");

			StandIn.Click(button.gameObject);
			StandIn.Frame();
			Assert.Equal(0, clicks);
			Assert.True(button.highlight.renderer.enabled);
			StandIn.Frame();
			Assert.Equal(1, clicks);
			Assert.False(button.highlight.renderer.enabled);
			Assert.True(button.plain.renderer.enabled);
		}

		[Fact]
		public void AClickTogglesAToggleButtonAndARadioGroupKeepsOneButtonDown()
		{
			GuiScene.Start();
			ToggleButtonBehaviour sound = Toggle("Sound", null);
			List<bool> switches = new List<bool>();
			sound.switched += (state, button) => switches.Add(state);

			GameObject difficulty = new GameObject("DifficultyRadioButtonGroup");
			difficulty.SetActive(false);
			RadioButtonGroupBehaviour group = difficulty.AddComponent<RadioButtonGroupBehaviour>();
			group.buttons = new[] { Toggle("Easy", difficulty.transform), Toggle("Medium", difficulty.transform), Toggle("Hard", difficulty.transform) };
			group.defaultOnButton = group.buttons[0];
			difficulty.SetActive(true);
			int selectionChanges = 0;
			group.SelectionChanged += g => selectionChanges++;
			Host.Run("frames 1");

			Host.Run("click Sound");
			Assert.Equal(new[] { false }, switches);
			Assert.False(sound.State);
			Assert.False(sound.on.renderer.enabled);
			Assert.True(sound.off.renderer.enabled);

			Host.Run("click Hard");
			Host.Run("click Hard");
			Assert.Equal(2, group.SelectedIndex);
			Assert.Equal(new[] { false, false, true }, new[] { group.buttons[0].State, group.buttons[1].State, group.buttons[2].State });
			Assert.True(group.buttons[2].on.renderer.enabled);
			Assert.False(group.buttons[0].on.renderer.enabled);
			Assert.Equal(2, selectionChanges);
		}
	}
}
