using System;

using AssemblyCSharp.DBObj;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// Global unlock skin.
	/// </summary>
	public class GlobalUnlockSkinCommand : IStsCommand
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="GlobalUnlockSkinCommand"/> class.
		/// </summary>
		public GlobalUnlockSkinCommand ()
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public void execute (string[] args)
		{
			// All ids are parsed before any unlock, so one bad id unlocks nothing. Example:
			// `unlockSkin B 3 5` unlocks body skins 3 and 5.
			int[] skinIds = new int[args.Length - 1];
			for (int i = 1; i < args.Length; i++) {
				skinIds [i - 1] = int.Parse (args [i]);
			}
			foreach (int skinId in skinIds) {
				// The selector is checked once per id, so with no ids nothing happens, even for an
				// unknown selector.
				switch (args [0]) {
				case "B":
					SkinsDB.getInstance ().unlockSkin (SnailPartType.BODY, skinId, string.Empty);
					break;
				case "S":
					SkinsDB.getInstance ().unlockSkin (SnailPartType.SHELL, skinId, string.Empty);
					break;
				case "A":
					SkinsDB.getInstance ().unlockSkin (SnailPartType.ADORNMENT, skinId, string.Empty);
					break;
				case "F":
					throw new NotImplementedException ("unlockSkin: full skin mode not implemented yet");
				default:
					throw new Exception ("unlockSkin: Invalid partSelector: " + args [0]);
				}
			}
		}
	}
}
