/*
 * Supplies UV rectangles and a tinted material for one font colour, parsed from a text asset of
 * character coordinates. The constructor copies the given material, sets its colour, then runs the
 * nested loader once and keeps the resulting dictionary. Lookups through IUVDatabase use a
 * one-character string as the key. The loader reads the asset line by line: a line whose second
 * character is a space defines the character in its first position, and a line starting with "#_"
 * is a command. Both kinds share the loader's texture size, so a #_TEXTURE_SIZE line affects only
 * the character lines that follow it.
 */
using AssemblyCSharp.Debug;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Database for Tib font.
/// </summary>
public class TibDatabase : IUVDatabase 
{
    private Material material;
    private Dictionary<string, UVUtility> database;

    public TibDatabase(Material textMaterial, TextAsset uvCoordinates, Color c) 
    {
        // Copying the material lets each database carry its own colour without tinting the shared
        // asset.
        this.material = new Material(textMaterial);
        this.material.color = c;
        TibCoordinatesLoader tibs = new TibCoordinatesLoader(uvCoordinates);
        this.database = tibs.getUVDatabase();
    }

    UVUtility IUVDatabase.getUV(string Id) 
    {
        try 
        {
            return this.database[Id];
        } 
        catch (KeyNotFoundException ex)
        {
            // A missing id is logged with its key, and the KeyNotFoundException is thrown on to
            // the caller.
            Debug.LogError("Missing UV database entry: " + Id);
            throw ex;
        }
    }

    Material IUVDatabase.getMaterial() 
    {
        return this.material;
    }

    private class TibCoordinatesLoader
    {
        private TextAsset coordinatesFile;
        private Dictionary<string, UVUtility> uvs;
        
        /// <summary>
        /// Used until a #_TEXTURE_SIZE command replaces them.
        /// </summary>
        private int textureWidth = 1024;
        private int textureHeight = 1024;

        public TibCoordinatesLoader(TextAsset coordsFile) 
        {
            this.coordinatesFile = coordsFile;
        }

        public Dictionary<string, UVUtility> getUVDatabase()
        {
            this.uvs = new Dictionary<string, UVUtility>();
            string[] lines = this.coordinatesFile.text.Split('\n');

            if (_DEBUG.logTibDBParsing)
            {
                LogInterface.Console.writeToConsole("Parsing TibDB contents");
            }
            foreach (string line in lines)
            {
                if (_DEBUG.logTibDBParsing)
                {
                    LogInterface.Console.writeToConsole(" Line Content: " + line);
                }
                // Blank lines are under two characters and skipped, and so is a lone '\r' left by
                // splitting CRLF text on '\n'. Lines matching neither pattern below are skipped
                // silently.
                if (line.Length < 2) 
                {
                    if (_DEBUG.logTibDBParsing)
                    {
                        LogInterface.Console.writeToConsole("  Line length is shorther than 2. Ignoring.");
                    }
                    continue;
                }

                // Detects the font data lines.
                char[] firstTwoCharacters = line.Substring(0, 2).ToCharArray();
                if (firstTwoCharacters[1] == ' ') 
                {
                    if (_DEBUG.logTibDBParsing)
                    {
                        LogInterface.Console.writeToConsole("  Parsing character: " + firstTwoCharacters[0].ToString());
                    }
                    this.processChar(line);
                } 
                else if (firstTwoCharacters[0] == '#' && firstTwoCharacters[1] == '_') 
                {
                    // This is a command line.
                    if (_DEBUG.logTibDBParsing)
                    {
                        LogInterface.Console.writeToConsole("  Processing command line");
                    }
                    string[] elements = line.Split(' ');
                    this.processCommand(elements);
                }
            }

            return this.uvs;
        }

        private void processCommand(string[] elements) 
        {
            if (elements[0] == "#_TEXTURE_SIZE") 
            {
                // Other command names are ignored. A missing size value throws
                // IndexOutOfRangeException and a non-number throws FormatException, either of
                // which aborts the whole parse.
                this.textureWidth = int.Parse(elements[1]);
                this.textureHeight = int.Parse(elements[2]);
            }
        }

        private void processChar(string uvLine) 
        {
            // Get the character first
            string chr = uvLine.Substring(0, 1);

            // Remove the first 2 characters
            uvLine = uvLine.Remove(0, 2);
            if (_DEBUG.logTibDBParsing)
            {
                LogInterface.Console.writeToConsole("   Removing first 2 chars: " + uvLine);
            }

            // Find the ending brace.
            int coordinatesEndIndex = uvLine.IndexOf(')');
            if (coordinatesEndIndex == -1)
            {
                // Incorrect format, line does not contain brace.
                this.formatError(chr);
                return;
            }

            // Two closing braces are needed, one for each coordinate pair.
            int nextBrace = uvLine.IndexOf(')', coordinatesEndIndex + 1);
            if (nextBrace == -1) 
            {
                // Incorrect format, line does not contain second brace.
                this.formatError(chr);
                return;
            }

            string temp = uvLine;
            
            // Remove the comment in the end of the line.
            if (uvLine.Length > nextBrace + 1) 
            {
                // Everything after the second ')' is dropped, so "(0 10) (8 0) note" keeps only
                // "(0 10) (8 0)".
                temp = uvLine.Remove(nextBrace + 1);
                if (_DEBUG.logTibDBParsing)
                {
                    LogInterface.Console.writeToConsole("   Removing end comments: " + temp);
                }
            }

            //Replaces opening brace.
            temp = temp.Replace("(", " ");

            // Replaces ending brace and trim.
            string lineWithoutClosingBrace = temp.Replace(")", " ").Trim();

            // Replace continuous whitespace with a single comma.
            lineWithoutClosingBrace = Regex.Replace(lineWithoutClosingBrace, @"\s+", ",");

            // Group continuous commas into a single comma.
            lineWithoutClosingBrace = Regex.Replace(lineWithoutClosingBrace, @",+", ",");

            if (_DEBUG.logTibDBParsing)
            {
                LogInterface.Console.writeToConsole("   Removing braces: " + lineWithoutClosingBrace);
            }
            // Needed when pairs contain commas: "0, 10" becomes "0,,10" after the whitespace step
            // and "0,10" here. For "A (0 10) (8 0)" the string reaching this split is "0,10,8,0".
            string[] coords = lineWithoutClosingBrace.Split(',');

            if (coords.Length != 4) 
            {
                // Incorrect format.
                if (_DEBUG.logTibDBParsing)
                {
                    LogInterface.Console.writeToConsole("   Invalid number of coordinates: " + coords.Length.ToString(), Severity.ERROR);
                }
                this.formatError(chr);
                return;
            }

            // A later line for the same character overwrites the earlier entry.
            this.uvs[chr] = this.createUVUtil(coords);
        }

        private void formatError(string character) 
        {
            Debug.LogError(string.Format("Invalid format for char {0}", character));
        }

        private UVUtility createUVUtil(string[] coords) 
        {
            int[] intCoords = this.parseStringArrayToInt(coords);
            // Rearrange the coordinates to the expected format: [x, y, width, height]
            return new UVUtility(intCoords[0], textureHeight - intCoords[1], intCoords[2] - intCoords[0], intCoords[1] - intCoords[3], textureWidth, textureHeight);
        }
        
        private int[] parseStringArrayToInt(string[] str) 
        {
            int[] result = new int[str.Length];
            for(int i = 0; i < str.Length; i++) 
            {
                // A non-integer coordinate throws FormatException here and ends the parse.
                result[i] = int.Parse(str[i]);
            }
            return result;
        }
    }
}
