/*
 * Splits a text asset's content into lines whenever the content is set, and hands them out one per
 * readLine call, returning null after the last line. Only the TextAsset constructor records a
 * name.
 */
using System;
using UnityEngine;

public class TextAssetStream
{
	private string originalString;

	private string name;

	private string[] lines;

	private int lastLine;

	public TextAssetStream (TextAsset text)
	{
		this.OriginalString = text.text;
		this.name = text.name;
	}

	public TextAssetStream (string resourcePath)
	{
		TextAsset text = Resources.Load(resourcePath) as TextAsset;
		this.OriginalString = text.text;
	}

	public int LastLine {
		get {
			return lastLine;
		}
	}

	public string Name {
		get {
			return name;
		}
	}
	
	private string OriginalString
    {
		get
		{
            return this.originalString;
		}
        set
        {
            this.originalString = value;
            processOriginalText();
        }
    }

	public string readLine ()
	{
		lastLine++;
		// lastLine is 1-based: the first call makes it 1 and returns lines[0]. It keeps growing
		// past the end, so LastLine counts calls, not lines.
		if (lines.Length >= lastLine) {
			return lines [lastLine - 1];
		} else {
			return null;	
		}
	}

	private void processOriginalText()
    {
        // Splitting on '\n' alone leaves any '\r' at the end of each line.
        lines = OriginalString.Split('\n');
    }
}
