/*
 * Groups TCharacter objects into words for width measurement. splitToWords cuts a character list
 * at spaces, and Width sums the member widths with no spacing added. Words hold the same objects
 * as the input list.
 */
using System.Collections.Generic;
using System.Linq;

public class TWord
{
    private List<TCharacter> fonts = new List<TCharacter>();

    public float Width
    {
        get
        {
            return this.calculateWidth();
        }
    }

    public int Length
    {
        get
        {
            return this.fonts.Count;
        }
    }

    public List<TCharacter> Characters
    {
        get
        {
            return this.fonts;
        }
    }

    public void addFont(TCharacter f)
    {
        this.fonts.Add(f);
    }

    public static List<TWord> splitToWords(List<TCharacter> text)
    {
        List<TWord> words = new List<TWord>();
        TWord temp = new TWord();

        foreach(TCharacter font in text)
        {
            if (font.Character == ' ') 
            {
                // Space characters are destroyed rather than kept, and runs of spaces produce no
                // empty words.
                font.destroy();
                if (temp.Length != 0)
                {
                    words.Add(temp);
                    temp = new TWord();
                }
            } 
            else 
            {
                temp.addFont(font);
            }
        }
        if (temp.Length != 0) 
        {
            words.Add(temp);
        }

        return words;
    }

    public void TrimStart()
    {
        // Iterates over a copy because Remove changes the list. It stops at the first non-space,
        // so only leading spaces are removed.
        foreach (TCharacter font in this.fonts.ToArray())
        {
            if (font.Character == ' ') {
                this.fonts.Remove(font);
            } 
            else
            {
                return;
            }
        }
    }

    public override string ToString()
    {
        string result = string.Empty;

        foreach (TCharacter font in this.fonts)
        {
            result += font.Character;
        }

        return result;
    }

    private float calculateWidth()
    {
        float width = 0;

        foreach (TCharacter font in this.fonts)
        {
            width += font.Width;
        }

        return width;
    }
}
