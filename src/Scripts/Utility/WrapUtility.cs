using AssemblyCSharp.Debug;
using System;
using System.Collections.Generic;
using UnityEngine;

public static class WrapUtility
{
    /// <summary>
    /// Wraps the given text by setting a maximum text length.
    /// </summary>
    /// <param name="initialtext">The text you want to wrap.</param>
    /// <param name="lineLength">Maximum desired line width in number of characters. If 0 or ommited, the original text will be returned.</param>
    /// <returns>List of wrapped text lines.</returns>
    public static List<string> wrapByTextLength(string initialtext, int lineLength = 0)
    {
        //Preconditions
		List<string> result = new List<string>();
        //SIDE EFFECT: Replace new lines with the correct chars
        initialtext = initialtext.Replace("\n", System.Environment.NewLine);

        if(lineLength == 0)
        {
            result.Add(initialtext);
            return result;
        }

        //Processsing
        string[] words = initialtext.Split(' ');

        int currentLength = 0;
        string line = null;
        foreach(string word in words)
        {
            if (line == null)
            {
                currentLength += word.Length;
                line = word.TrimStart();
            }
            else if (word == System.Environment.NewLine)
            {
                result.Add(line);
                line = string.Empty;
                currentLength = 0;
            }
            else if (currentLength == 0)
            {
                currentLength += word.Length;
                line += word.TrimStart();
            }
            else if(currentLength + word.Length + 1 <= lineLength) //Add word to current line, since it fits. Count of variable Length is incremented, and a +1 for a space.
            {
                line = line + " " + word;
                currentLength += word.Length + 1;
            }
            else  //Add word to new line, since it does not fit in the current line.
            {
                result.Add(line);
                line = string.Empty;
                line += word.TrimStart();
                currentLength = word.Length;
            }
        }
        //Add the remaining lastt Word
        if (line != string.Empty)
        {
            result.Add(line);
        }
        return result;
    }

    /// <summary>
    /// Wraps the given list of Text objects by setting a maximum text width inside the unity canvas.
    /// </summary>
    /// <param name="initialText">Text objects unprocessed and to be wrapped.</param>
    /// <param name="lineWidth">Maximum desired line width. If 0, the original text will be returned.</param>
    /// <returns>List of lists of Text objects for each wrapped line.</returns>
    public static List<List<TCharacter>> wrapByTextWidth(List<TCharacter> initialText, int lineWidth)
    {
        //Preconditions
        List<List<TCharacter>> result = new List<List<TCharacter>>();

        if (lineWidth == 0)
        {
            if(_DEBUG.logLengthWrapping)
            {
                LogInterface.Console.writeToConsole("Wrap width is 0. Returning original text.");
            }
            result.Add(initialText);
            return result;
        }

        //Processing
        List<TCharacter> line = new List<TCharacter>();
        float currentLineWidth = 0;

        List<TWord> words = TWord.splitToWords(initialText);

        foreach(TWord word in words)
        {
            if (_DEBUG.logLengthWrapping)
            {
                LogInterface.Console.writeToConsole("Processing word: " + word.ToString() + " - Width: " + word.Width);
            }

            TCharacter space = line.Count > 0 ? new TCharacter(' ', word.Characters[0].FontType, word.Characters[0].MeshBuilderId) : null;
            float spaceWidth = space != null ? space.Width : 0;
            if (currentLineWidth + spaceWidth + word.Width <= lineWidth) //Fits in the current line.
            {
                if (space != null)
                    line.Add(space);
                foreach(TCharacter c in word.Characters)
                {                   
                    line.Add(c);
                }
                currentLineWidth += spaceWidth + word.Width;
                if(_DEBUG.logLengthWrapping)
                {
                    LogInterface.Console.writeToConsole("  Word fits in current line. New line length is " + currentLineWidth);
                }
            }
            else //Does not fits in the current line, must be overflowed to a next line.
            {
                if (space != null)
                    space.destroy();
                if (word.Width > lineWidth)
                {
                    Debug.LogWarning((String.Format("Word is wider ({0}) than maximum line width! ({1})", word.Width, lineWidth)));
                }

                //Save current line before overflowing.
                if (line.Count > 0)
                {
                    result.Add(line);
                    if (_DEBUG.logLengthWrapping)
                    {
                        string dbgLine = string.Empty;
                        foreach (TCharacter tc in line)
                        {
                            dbgLine += tc.ToString();
                        }

                        LogInterface.Console.writeToConsole(" Adding line to result set: " + dbgLine);
                    }
                    line = new List<TCharacter>();
                    currentLineWidth = 0;
                }

                //Prepare to add the word. Trim first space only, keep any in-between-words spaces in the final string, otherwise they will break up a word into two.
                word.TrimStart();

                //Chdeck again if anything was added to the line (warnings before aside) and add the word.
                foreach (TCharacter c in word.Characters)
                {
                    line.Add(c);
                }
                currentLineWidth = word.Width;
                if (_DEBUG.logLengthWrapping)
                {
                    LogInterface.Console.writeToConsole("  Adding first word in line: " + word.ToString());
                }
            }
        }
        //Add remaining line, if any.
        if (line.Count > 0)
        {
            result.Add(line);
        }
        return result;
    }
}
