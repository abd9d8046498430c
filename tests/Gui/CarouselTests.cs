using AssemblyCSharp.DBObj;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Gui
{
	public class CarouselTests : GameTest
	{
		static SpriteManager SpriteManager(string font)
		{
			SpriteManager manager = new GameObject(font + "SpriteManager").AddComponent<SpriteManager>();
			manager.material = new Material(Shader.Find("Diffuse"));
			return manager;
		}

		[Fact]
		public void TheSnailCarouselShowsTheCurrentSnailInFrontTurnsWithADragAndSnapsTheNearestSnailToTheFront()
		{
			// The host's prefab table (the snail model), then a bare screen with what the root scene gives a carousel:
			// the menu player with its current snail and the sprite managers of the name tables' text.
			Host.Start();
			GuiScene.Start();
			MenuPlayer player = GuiScene.Add<MenuPlayer>("MenuPlayer", p => { });
			GuiScene.Add<SpriteManagerDB>("SpriteManagerDB", db =>
			{
				db.greenSpriteManager = SpriteManager("green");
				db.green2SpriteManager = SpriteManager("green2");
				db.redSpriteManager = SpriteManager("red");
				db.blackSpriteManager = SpriteManager("black");
				db.whiteSpriteManager = SpriteManager("white");
				db.white2SpriteManager = SpriteManager("white2");
			});
			Host.Run("frames 1");
			foreach (string name in new[] { "Speedy", "Turbo", "Slimy" })
				new Snails { Name = name, PartCodes = new[] { 1, 1, 1, 0, 0 } }.SaveMeFull();
			player.CurrentSnail = Snails.loadAllSnails()[0];

			// The character select screen: five snail places 30 degrees apart on an ellipse, the front one at 90 degrees
			// next to refobj, and the slider hitbox in front that passes its presses and releases on to the carousel.
			GameObject container = new GameObject("SnailContainer");
			GameObject prototype = (GameObject)Object.Instantiate(Resources.Load("Prefabs/MenuSnail"));
			prototype.transform.parent = container.transform;
			GameObject nameTable = new GameObject("NameTable");
			new GameObject("Name").AddComponent<TextBoxBehaviour>().transform.parent = nameTable.transform;
			GameObject front = new GameObject("Front");
			front.transform.position = new Vector3(0f, 1f, 0f);
			Carousel carousel = GuiScene.Add<Carousel>("Carousel", c =>
			{
				c.data = new Vector3(3f, 1f, 0f);
				c.refobj = front;
				c.objectCount = 5;
				c.distance = 30f;
				c.delta = 90f;
				c.speed = 60f;
				c.prototype = prototype;
				c.nameTablePrototype = nameTable;
				c.nameTableContainer = container;
				c.snailContainer = container;
				slider hitbox = c.gameObject.AddComponent<slider>();
				hitbox.movableTransform = new GameObject("Hitbox").transform;
				hitbox.verticalMovementEnabled = false;
				hitbox.tunnelMouseEvents = true;
			});
			Host.Run("frames 1");
			carousel.Initialize();
			Assert.Equal("Speedy", carousel.CurrentSnail.Name);

			// 320 pixels of a 960 wide screen turn it by 20 degrees: Turbo, at 80 degrees, is nearest the front and snaps there.
			Host.Run("drag Carousel 320 0");
			Host.Run("frames 90");
			Assert.Equal("Turbo", carousel.CurrentSnail.Name);
			Assert.Contains(90f, carousel.actualPositions);
		}
	}
}
