namespace AssemblyCSharp.StsParser
{
	public class ImportCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.ImportCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public ImportCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Resources.Load takes a path relative to a Resources folder, without the file
			// extension.
			UnityEngine.TextAsset file = UnityEngine.Resources.Load (args [0]) as UnityEngine.TextAsset;
			TextAssetStream fileStream = new TextAssetStream (file);
			StsParser stsParser = new StsParser (fileStream);
			// Shares this work info, so the imported file continues the importer's current context
			// and selections.
			StsInterpreter stsInterpreter = new StsInterpreter (this.WorkInfo);
			stsParser.parse (stsInterpreter);

		}
	}
}
