/*
 * Reads a text asset one line at a time and turns each line into a command word plus arguments for
 * StsInterpreter.executeCommand. Each line is trimmed, skipped if blank or starting with #, and
 * cut at any later #. Whitespace runs are collapsed and the line is split on spaces. Tokens inside
 * double quotes are rejoined into single arguments. A nested IMPORT builds its own parser and
 * interpreter over the same work info, and any command exception is logged with file and line
 * before parsing continues.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AssemblyCSharp.Debug;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// Sts parser.
	/// </summary>
	public class StsParser
	{
		/// <summary>
		/// The source file.
		/// </summary>
		private TextAssetStream sourceFile;

		/// <summary>
		/// Initializes a new instance of <see cref="StsParser.StsParser"/> class
		/// </summary>
		/// <param name="source">Source file.</param>
		public StsParser (TextAssetStream source)
		{
			this.sourceFile = source;
		}

		/// <summary>
		/// Parses the source file.
		/// </summary>
		/// <param name="interpreter">Sts interpreter.</param>
		public void parse (StsInterpreter interpreter)
		{
			string line;

			// readLine returning null marks the end of the asset.
			while ((line = this.sourceFile.readLine()) != null) {

				if (_DEBUG.logStsParser)
					LogInterface.Console.writeToConsole ("Parsing: " + line);

				// Trimming first lets indented comments such as "  # note" match the ^# test
				// below.
				line = line.Trim ();

				if (line.Length == 0) {
					if (_DEBUG.logStsParser)
						LogInterface.Console.writeToConsole ("  Ignoring empty line...");
					continue ;
				}
				if (Regex.IsMatch (line, "^#")) {
					if (_DEBUG.logStsParser)
						LogInterface.Console.writeToConsole ("  Ignoring comment...");
					continue ;
				}

				// Any # counts here, even one inside quotes, so a quoted argument cannot contain
				// #.
				int indToSub = line.IndexOf ('#');

				if (indToSub != -1) {
					line = line.Substring (0, indToSub);
					line = line.TrimEnd ();
					if (_DEBUG.logStsParser)
						LogInterface.Console.writeToConsole ("  Dropping endline comment. Remaining command: " + line);
				}


				// Collapses tabs and repeated spaces into one space so Split(' ') yields no empty
				// tokens. For example, "mapId\t  4" becomes "mapId 4". Spacing inside quotes is
				// collapsed the same way.
				line = Regex.Replace (line, @"(\s)+", " ");

				if (_DEBUG.logStsParser)
					LogInterface.Console.writeToConsole ("  Removing multiple spaces. Remaining command: " + line);

				// The line is non-empty at this point, so the split always yields at least the
				// command word.
				string[] commandWithArgs = line.Split (' ');
				string command = commandWithArgs [0];

				if (_DEBUG.logStsParser)
					LogInterface.Console.writeToConsole ("    Command: " + command);

				string[] args;

				if (commandWithArgs.Length == 1) {
					// An empty array rather than null, so commands can check Length safely.
					args = new string[0];
				} else {

					string[] arguments = new string[commandWithArgs.Length - 1];

					// Drops the command word and keeps only the argument tokens.
					Array.Copy (commandWithArgs, 1, arguments, 0, commandWithArgs.Length - 1);

					args = processArguments (arguments);
				}

				if (_DEBUG.logStsParser) {
					int argNum = 1;
					foreach (string arg in args) {
						LogInterface.Console.writeToConsole (string.Format ("    Argument {0}: {1}", argNum, arg));
						argNum++;
					}
				}

				// Catching here keeps one failing line from stopping the rest of the file,
				// including files pulled in by IMPORT.
				try {
					interpreter.executeCommand (command, args);
				} catch (Exception ex) {
					UnityEngine.Debug.LogError ("Parsing error in " + this.sourceFile.Name + " on line: " + this.sourceFile.LastLine +
						". \nException: " + ex.Message + " \n" + ex.StackTrace + "\n");
				}
			}
		}

		/// <summary>
		/// Processes the arguments.
		/// </summary>
		/// <returns>The arguments.</returns>
		/// <param name="raw_arguments">Raw arguments.</param>
		private string[] processArguments (string[] raw_arguments)
		{
			List<string> processedArgs = new List<string> ();
			string enclosedString = string.Empty;
			// True while a quoted argument has been opened by an earlier token but not yet closed.
			bool capturingFlag = false;


			if (_DEBUG.logStsParser && _DEBUG.logStsParserArgumentProcessing) {
				string allRaw = string.Empty;
				for (int i = 0; i < raw_arguments.Length; i++) {
					allRaw += raw_arguments [i];
					if (i != (raw_arguments.Length - 1)) {
						allRaw += " ";
					}
				}
				LogInterface.Console.writeToConsole ("      Raw arguments: " + allRaw, Severity.NONE, new UnityEngine.Color (0, 1, 0, 1));
			}
			foreach (string arg in raw_arguments) {

				// Starts and ends with " = String encapsulated full
				if (Regex.IsMatch (arg, @"^"".*""$")) {

					// A token quoted on both ends loses only its outer quotes; for example, "Bob"
					// in quotes becomes Bob. A lone quote character does not match this test and
					// is handled by the next branch.
					processedArgs.Add (arg.Substring (1, arg.Length - 2));


					if (_DEBUG.logStsParser && _DEBUG.logStsParserArgumentProcessing) {
						LogInterface.Console.writeToConsole ("      Argument starts and ends with \": " + arg.Substring (1, arg.Length - 2), Severity.NONE, new UnityEngine.Color (0, 1, 0, 1));
					}


				// Starts with "
				} else if (Regex.IsMatch (arg, "^\"") && (!capturingFlag)) {

					if (_DEBUG.logStsParser && _DEBUG.logStsParserArgumentProcessing) {
						LogInterface.Console.writeToConsole ("      Argument starting part: " + arg, Severity.NONE, new UnityEngine.Color (0, 1, 0, 1));
					}

					capturingFlag = true;
					if (arg.Length == 1) {
						enclosedString = string.Empty;
					} else {
						// Opening token: "Big becomes Big followed by a space, which is kept for
						// the next token to join onto.
						enclosedString = arg.Substring (1, arg.Length - 1) + " ";
					}

				// Ends with "
				} else if (Regex.IsMatch (arg, @"""$") && capturingFlag) {

					capturingFlag = false;
					if (arg.Length != 1) {
						// For the tokens "Big, Red and Snail", the accumulated text goes from Big
						// to Big Red and finally Big Red Snail.
						enclosedString += arg.Substring (0, arg.Length - 1);
					}
					processedArgs.Add (enclosedString);

					if (_DEBUG.logStsParser && _DEBUG.logStsParserArgumentProcessing) {
						LogInterface.Console.writeToConsole ("      Argument ending part: " + enclosedString, Severity.NONE, new UnityEngine.Color (0, 1, 0, 1));
					}

				// No special symbols and flag set
				} else if (capturingFlag) {
					// A middle token is appended with a trailing space so the closing token joins
					// it with one space.
					enclosedString = enclosedString + arg + " ";

					if (_DEBUG.logStsParser && _DEBUG.logStsParserArgumentProcessing) {
						LogInterface.Console.writeToConsole ("      Argument part found: " + enclosedString, Severity.NONE, new UnityEngine.Color (0, 1, 0, 1));
					}


				// Normal case
				} else if (!capturingFlag) {

					if (_DEBUG.logStsParser && _DEBUG.logStsParserArgumentProcessing) {
						LogInterface.Console.writeToConsole ("      Argument found: " + arg, Severity.NONE, new UnityEngine.Color (0, 1, 0, 1));
					}

					processedArgs.Add (arg);
				}
			}
			// If a quote is opened but no closing token follows, the captured text is never added,
			// so those words are missing from the result.
			return processedArgs.ToArray ();
		}
	}
}
