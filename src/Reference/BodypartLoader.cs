using System.Collections.Generic;

namespace AssemblyCSharp.Reference
{
	/// <summary>
	/// The reference table of the snail's body parts that can be chosen, bought or won: every part by its code.
	/// A code joins the part's kind and its part code (the id the snail's PartCodes and the skins save hold);
	/// the part selector names its buttons by it.
	/// </summary>
	public static class BodypartLoader
	{
		private const int BODY_CODES = 100;
		private const int SHELL_CODES = 200;
		private const int ADORNMENT_CODES = 300;
		private const int EXTENSION_CODES = 400;
		private const int SKIN_CODES = 500;

		private static Dictionary<int, SnailParts> parts = new Dictionary<int, SnailParts>();
		private static List<int> extensionCodes = new List<int>();
		private static bool ready = false;

		/// <summary>
		/// Bodies 1-25, shells 1-21, adornments 0-10 (0: none), boost tiers 0-3 and the full skin 7 (its body and
		/// shell together). The first of each kind is free; a free part is unlocked as soon as it is chosen.
		/// </summary>
		private static void FillValues()
		{
			for (int i = 1; i <= 25; i++)
			{
				Add(BODY_CODES, SelectedPartMode.BODY, i, i == 1 ? 0 : 500, "Body " + i);
			}
			for (int i = 1; i <= 21; i++)
			{
				Add(SHELL_CODES, SelectedPartMode.SHELL, i, i == 1 ? 0 : 500, "Shell " + i);
			}
			for (int i = 0; i <= 10; i++)
			{
				Add(ADORNMENT_CODES, SelectedPartMode.ADORNMENT, i, i <= 1 ? 0 : 300, i == 0 ? "No adornment" : "Adornment " + i);
			}
			int[] boostPrices = { 0, 1000, 2500, 5000 };
			for (int i = 0; i < boostPrices.Length; i++)
			{
				Add(EXTENSION_CODES, SelectedPartMode.EXTENSION, i, boostPrices[i], i == 0 ? "No boost" : "Boost tier " + i);
				extensionCodes.Add(i);
			}
			Add(SKIN_CODES, SelectedPartMode.SKIN, 7, 3000, "Skin 7");
			ready = true;
		}

		private static void Add(int codes, SelectedPartMode mode, int partcode, int price, string name)
		{
			parts.Add(codes + partcode, new SnailParts { name = name, partcode = partcode, price = price, snailpart = mode });
		}

		/// <summary>The part codes of every boost tier (extension).</summary>
		public static List<int> extensionPartCode
		{
			get
			{
				if (!ready) { FillValues(); }
				return extensionCodes;
			}
		}

		/// <summary>The code of the part of that kind with that part code; -1 if there is no such part.</summary>
		public static int CodeFromBodyPart(SelectedPartMode mode, int partcode)
		{
			if (!ready) { FillValues(); }
			foreach (KeyValuePair<int, SnailParts> part in parts)
			{
				if (part.Value.snailpart == mode && part.Value.partcode == partcode)
				{
					return part.Key;
				}
			}
			return -1;
		}

		/// <summary>The part with that code; null if there is none.</summary>
		public static SnailParts DecodeFromCode(int code)
		{
			if (!ready) { FillValues(); }
			SnailParts part;
			parts.TryGetValue(code, out part);
			return part;
		}
	}
}
