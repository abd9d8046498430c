using System.Threading.Tasks;
using AssemblyCSharp.Reference;
using UnityEngine;
using Xunit;

namespace Tests.Save
{
	/// <summary>The reference tables the save and the menus read: levels, body parts, the snail's transform snapshot.</summary>
	public class ReferenceTests : SaveTest
	{
		[Fact]
		public void XpMapsToLevelsAtTheTableBounds()
		{
			Assert.Equal(1, PlayerLevel.ConvertToLevel(0));
			Assert.Equal(1, PlayerLevel.ConvertToLevel(1079));
			Assert.Equal(2, PlayerLevel.ConvertToLevel(1080));
			Assert.Equal(29, PlayerLevel.ConvertToLevel(245299));
			Assert.Equal(30, PlayerLevel.ConvertToLevel(245300));
			Assert.Equal(30, PlayerLevel.ConvertToLevel(1000000));
			for (int level = 1; level <= 30; level++)
				Assert.Equal(level, PlayerLevel.ConvertToLevel(PlayerLevel.GetXPByLevel(level)));
			Assert.Equal(245300, PlayerLevel.GetXPByLevel(30));
		}

		[Fact]
		public void EveryPartCodeDecodesToItsPartAndUnknownPartsHaveNoCode()
		{
			foreach (SelectedPartMode mode in new[] { SelectedPartMode.BODY, SelectedPartMode.SHELL, SelectedPartMode.ADORNMENT, SelectedPartMode.EXTENSION })
			{
				for (int id = 0; id <= 25; id++)
				{
					int code = BodypartLoader.CodeFromBodyPart(mode, id);
					if (code == -1)
						continue;
					SnailParts part = BodypartLoader.DecodeFromCode(code);
					Assert.Equal(mode, part.snailpart);
					Assert.Equal(id, part.partcode);
				}
			}
			Assert.Equal(-1, BodypartLoader.CodeFromBodyPart(SelectedPartMode.SKIN, 1));
			Assert.Equal(-1, BodypartLoader.CodeFromBodyPart(SelectedPartMode.BODY, 0));
			Assert.NotEqual(-1, BodypartLoader.CodeFromBodyPart(SelectedPartMode.SHELL, 21));
			Assert.Equal(new[] { 0, 1, 2, 3 }, BodypartLoader.extensionPartCode);
		}

		[Fact]
		public void TheDefaultPartsAreFreeAndBoostTiersCostMoreAndMore()
		{
			Assert.Equal(0, Price(SelectedPartMode.BODY, 1));
			Assert.Equal(0, Price(SelectedPartMode.SHELL, 1));
			Assert.Equal(0, Price(SelectedPartMode.ADORNMENT, 1));
			Assert.Equal(0, Price(SelectedPartMode.EXTENSION, 0));
			Assert.True(Price(SelectedPartMode.BODY, 2) > 0);
			Assert.True(Price(SelectedPartMode.EXTENSION, 1) < Price(SelectedPartMode.EXTENSION, 2));
			Assert.True(Price(SelectedPartMode.EXTENSION, 2) < Price(SelectedPartMode.EXTENSION, 3));
		}

		static int Price(SelectedPartMode mode, int id)
		{
			return BodypartLoader.DecodeFromCode(BodypartLoader.CodeFromBodyPart(mode, id)).price;
		}

		[Fact]
		public void ASnapshotWithLineBreaksBetweenNodesRestoresTheHierarchy()
		{
			string text = "[snail;(0,0,0);(0,0,0,1);(0,0,0);(0,0,0,1)]\n"
				+ "#[head;(1,2,3);(0,0,0,1);(1,2,3);(0,0,0,1)]\n"
				+ "  #[hat;(1,2,4);(0,0,0,1);(0,0,1);(0,0,0,1)]\n"
				+ "  *[tail;(0,-1,0);(0,0,0,1);(0,-1,0);(0,0,0,1)]\n"
				+ "*\n";
			Task<TransformSnapshot> build = Task.Run(() => TransformSnapshot.buildFromString(text));
			Assert.True(build.Wait(5000), "buildFromString did not return");

			GameObject snail = new GameObject("other name");
			Transform head = Child("head", snail.transform);
			Transform hat = Child("hat", head);
			Transform tail = Child("tail", snail.transform);
			build.Result.restoreTransform(snail);
			Assert.Equal(Vector3.zero, head.localPosition);

			build.Result.IgnoreRootGameObjectName = true;
			build.Result.restoreTransform(snail);
			Assert.Equal(new Vector3(1, 2, 3), head.localPosition);
			Assert.Equal(new Vector3(0, 0, 1), hat.localPosition);
			Assert.Equal(new Vector3(0, -1, 0), tail.localPosition);
		}

		static Transform Child(string name, Transform parent)
		{
			Transform child = new GameObject(name).transform;
			child.parent = parent;
			child.localPosition = Vector3.zero;
			return child;
		}
	}
}
