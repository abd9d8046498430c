using System.Collections.Generic;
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
