using System;
namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// Command base.
	/// </summary>
	public abstract class CommandBase : IStsCommand
	{
		/// <summary>
		/// The info.
		/// </summary>
		private TournamentWorkInfo info;

		/// <summary>
		/// Initializes a new instance of <see cref="StsParser.CommandBase"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public CommandBase (TournamentWorkInfo info)
		{
			// Keeps the reference, so every handler built from the same work info sees the others'
			// changes.
			this.info = info;
		}


		/// <summary>
		/// Gets the work info.
		/// </summary>
		/// <value>The work info.</value>
		protected TournamentWorkInfo WorkInfo {
			get {
				return info;
			}
		}

		/// <summary>
		/// Dumps the arguments to console. Used for debugging.
		/// </summary>
		/// <param name="args">Arguments.</param>
		protected void dumpArgumentsToConsole(string[] args)
		{
			foreach (string arg in args) {
				UnityEngine.Debug.Log ("-" + arg + "-");
			}
		}

		/// <summary>
		/// Base implementation for non implemented commands.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public virtual void execute (string[] args)
		{
			// Handlers that don't override execute throw here; the parser logs it and moves on to
			// the next line.
			throw new NotImplementedException ("Command is not implemented yet!");
		}
	}
}
