/*
 * Checks the static tables behind saves and menus: the XP-to-level table, skill decoding under
 * both business models, a skill built from its level table, and the body-part codes with their
 * prices. None of these tests starts the host.
 */
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using UnityEngine;
using Xunit;

namespace Tests.Save
{
	/// <summary>The reference tables the save and the menus read: levels, body parts.</summary>
	public class ReferenceTests : SaveTest
	{
		[Fact]
		public void XpMapsToLevelsAtTheTableBounds()
		{
			Assert.Equal(1, PlayerLevel.ConvertToLevel(0));
			// Level 2 starts at 1080 XP and level 30 at 245300, the top level: 1000000 XP is still
			// 30.
			Assert.Equal(1, PlayerLevel.ConvertToLevel(1079));
			Assert.Equal(2, PlayerLevel.ConvertToLevel(1080));
			Assert.Equal(29, PlayerLevel.ConvertToLevel(245299));
			Assert.Equal(30, PlayerLevel.ConvertToLevel(245300));
			Assert.Equal(30, PlayerLevel.ConvertToLevel(1000000));
			// GetXPByLevel gives each level's lower bound, so converting it back yields the same
			// level.
			for (int level = 1; level <= 30; level++)
				Assert.Equal(level, PlayerLevel.ConvertToLevel(PlayerLevel.GetXPByLevel(level)));
			Assert.Equal(245300, PlayerLevel.GetXPByLevel(30));
		}

		[Fact]
		public void EverySkillCodeDecodesToItsSkillUnderBothBusinessModels()
		{
			foreach (EBusinessModel model in new[] { EBusinessModel.Freemium, EBusinessModel.Premium })
			{
				// The business model is a global setting, so the finally sets it back to Freemium
				// for later tests.
				GameConfiguration.Instance.businessModel = model;
				try
				{
					// Codes 23, 70 and 90 are decoded as well as those in allSkillCode.
					foreach (int code in SkillCode.allSkillCode.Concat(new[] { 23, 70, 90 }))
					{
						SkillBase skill = SkillCode.Decode(code, 2);
						Assert.Equal(code, skill.SkillCode);
						Assert.Equal(2, skill.Level);
					}
				}
				finally
				{
					GameConfiguration.Instance.businessModel = EBusinessModel.Freemium;
				}
			}
			// Code 14 has no skill and throws.
			Assert.Throws<System.Exception>(() => SkillCode.Decode(14, 1));
		}

		[Fact]
		public void FireIsBuiltFromFiresTable()
		{
			Fire fire = Assert.IsType<Fire>(SkillCode.Decode(30, 3));
			float[] table = SkillLevel_Fire.GetSkillParams(3).Params;
			// Entries 0 and 4 of the table are rounded to ints for push duration and charge; 1 and
			// 2 are used as they are.
			Assert.Equal(Mathf.RoundToInt(table[0]), fire.DurationPush);
			Assert.Equal(table[1], fire.DurationOnField);
			Assert.Equal(table[2], fire.Cooldown);
			Assert.Equal(Mathf.RoundToInt(table[4]), fire.SkillCharge);
			Assert.IsType<Infection>(SkillCode.Decode(23, 1));
		}

		[Fact]
		public void EveryPartCodeDecodesToItsPartAndUnknownPartsHaveNoCode()
		{
			foreach (SelectedPartMode mode in new[] { SelectedPartMode.BODY, SelectedPartMode.SHELL, SelectedPartMode.ADORNMENT, SelectedPartMode.EXTENSION })
			{
				// Ids 0 to 25 are tried for each mode; -1 means no such part, and it is skipped.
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
			// Body 0 has no code, whereas extension 0 is the free default priced below.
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
			// Decodes the part's code to read its price; it is only called for parts that have a
			// code.
			return BodypartLoader.DecodeFromCode(BodypartLoader.CodeFromBodyPart(mode, id)).price;
		}
	}
}
