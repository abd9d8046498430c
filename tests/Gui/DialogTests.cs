using Example;
using UnityEngine;
using Xunit;

namespace Tests.Gui
{
	public class DialogTests : GameTest
	{
		[Fact]
		public void ASkillInfoDialogTakesTheTouchesWhileShownAndATouchHidesIt()
		{
			GuiScene.Start();
			Transform content = new GameObject("Content").transform;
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
			Host.Run("drag Slider 160 0");
			Assert.Equal(0f, content.localPosition.x);
			Assert.True(dialog.collider.enabled);

			Host.Run("click SkillInfo");
			Assert.False(dialog.collider.enabled);
			Assert.False(dialog.nameLabel.getMeshBuilderObject().renderer.enabled);
			Host.Run("drag Slider 160 0");
			Assert.True(content.localPosition.x > 0.9f);
		}
	}
}
