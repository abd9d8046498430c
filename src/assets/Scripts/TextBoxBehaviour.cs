using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;

/// <summary>
/// Draws text as one sprite per character, each on its own child GameObject, using the font's
/// sprite manager from SpriteManagerDB.
/// </summary>
public class TextBoxBehaviour : MonoBehaviour
{
    [System.Serializable]
    public enum Axis { X, Y, Z };
    public int wrapSize = 0;
    public TextAlignment alignment = TextAlignment.Left;
    public bool inEditMode = false;
    public bool refreshOnce = false;
    private SpriteManagerDB spriteManagerDB;
    private SpriteManager spriteManager;
    private List<SpriteableGameObject> currentPlanes = new List<SpriteableGameObject>();
    private GameObject referenceObject;

    /// <summary>
    /// Only characters in this string are drawn; newlines are handled separately. Changing it
    /// changes what removeNonValidChars keeps and what drawLine skips.
    /// </summary>
    public string validchars = " !\"\\#$%&'()*+,-./0123456789:;<=>?@ABCDEFGHIJKLMNOPQRSTUVWXYZ[\\]^_`abcdefghijklmnopqrstuvwxyz{|}~";

    /**
     * <summary>Text displayed.</summary>
     **/
    public string text = string.Empty;
    /// <summary>
    /// Keeps the text while the component is disabled, since OnDisable clears the drawn text.
    /// </summary>
    private string tempText = string.Empty;
    /**
     * <summary>Size of text.</summary>
     **/
    public float size = 1;
    /**
     * <summary>The font that is used. We only allow the two basic ones for this game.</summary>
     **/
    public CharacterDescriptorDB.FontType font = CharacterDescriptorDB.FontType.green;
    /**
     * <summary>Space between characters.</summary>
     **/
    public float spaceBetween = 0.1f;
    /**
     * <summary>The amount of space between lines vertically.</summary>
     **/
    public float lineSpacing = 0.3f;
    /**
     * <summary>The initial text that is displayed.</summary>
     **/
    public string InitialText = string.Empty;

    /**
     * <summary>The rotation applied to letters. OBSOLETE: Now the axis is used instead.</summary>
     **/
    public Vector3 characterRotation = new Vector3(0, 0, 0);

    /**
     * <summary>The axis of the new line. X:Horisontal, Z:Vertical in front of your eyes, Y:Vertical.</summary>
     **/
    public Axis axis = Axis.Z;

    /// <summary>
    /// When not null, this is written to the sprite manager's material for each drawn character;
    /// null leaves that material's queue unchanged. Awake sets 4000.
    /// </summary>
    private Nullable<int> materialRenderQueue;
    /**
     * <summary>Overrides the material Render Queue of the text component! Only ints are allowed!</summary>
     **/
    public Nullable<int> MaterialRenderQueue
    {
        get
        {
            return materialRenderQueue;
        }
        set
        {
            materialRenderQueue = value;
        }
    }

    /**
     * <summary>This is a simple wrapper for the text field. It can be set to any value, but the gameobject are
     * always updated with the unildreds.</summary>
     **/
    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            // Compared with the filtered text, so assigning a string that differs only by invalid
            // characters still redraws.
            if (this.text != value)
            {
                this.SetText(value);
            }

        }
    }

    /**
     * <summary>Change this value to change the used font.</summary>
     **/
    public CharacterDescriptorDB.FontType CurrentFont
    {
        get
        {
            return font;
        }
        set
        {
            // spriteManager stays null until a line has been drawn, so the first call from Awake
            // has nothing to remove. Sprites are removed from the old font's manager before the
            // font changes.
            this.font = value;
            if (spriteManager != null)
            {
                foreach (SpriteableGameObject sgo in currentPlanes)
                {
                    spriteManager.RemoveSprite(sgo.sprite);
                    Destroy(sgo.gameObject);
                }
                currentPlanes.Clear();
            }
            this.SetText(this.text);
        }
    }

    /**
     * <summary>Used to store a gameobject and sprite in the same variable</summary>
     **/
    private class SpriteableGameObject
    {
        public GameObject gameObject;
        public Sprite sprite;

        public SpriteableGameObject(GameObject go, Sprite s)
        {
            this.gameObject = go;
            this.sprite = s;
        }
    }

    private void OnDisable()
    {
        // Clearing removes the sprites while disabled; OnEnable redraws from tempText.
        tempText = text;
        this.SetText(string.Empty);
    }

    private void OnEnable()
    {
        this.SetText(tempText);
    }

    /**
     * <summary>Called when loaded(?). Sets the text.</summary>
     **/
    private void Awake()
    {
        // Set before CurrentFont, because that setter redraws and drawLine applies the queue while
        // drawing.
        this.MaterialRenderQueue = 4000;
        this.CurrentFont = this.font;

        this.SetText(InitialText);
        // OnEnable runs right after Awake and redraws from tempText, so tempText must hold the
        // initial text here.
        tempText = this.text;
    }

    /**
     * <summary>Each frame updates the text(used in editmode for testing only)</summary>
     **/
    private void Update()
    {
        //Only used in the editor
        if (inEditMode == true)
        {
            // Redraws every frame while inEditMode is set. refreshOnce gives a single redraw and
            // then clears itself.
            this.SetText(this.text);
        }
        
        if(inEditMode == false && refreshOnce == true)
        { 
            this.SetText(this.text);
            refreshOnce = false;
        }
    }

    /**
     * <summary>When deconstructed it removes the sprites</summary>
     **/
    private void OnDestroy()
    {
        foreach (SpriteableGameObject sgo in currentPlanes)
        {
            // A failed removal is logged, so the remaining GameObjects are still destroyed.
            try
            {
                spriteManager.RemoveSprite(sgo.sprite);
            }
            catch (Exception e)
            {
                print("Error while removing sprite");
            }
            Destroy(sgo.gameObject);
        }
    }

    /// <summary>
    /// Forces a redraw. This was necessary for some reason when it crashes.
    /// </summary>
    public void forceRedraw()
    {
        this.SetText(this.text);
    }

    /**
     * <summary>Internal use only! Changes the text of the control. Input is automatically validated.</summary>
     **/
    private void SetText(string str)
    {
        init();
        // The stored text is filtered, but wrapping and drawing use the raw input; drawLine skips
        // invalid characters itself. A carriage return left by a platform newline is not in
        // validchars and is skipped there too.
        this.text = removeNonValidChars(str);
        str = wrapText(str);
        destroyExistingSprites();//Remove practically everything, it is much more effective than not to do this
        // destroyExistingSprites leaves the list filled, so it is emptied here.
        this.currentPlanes.Clear();
        //Don't do anything if the string is empty
        if (this.text.Trim().Length == 0)
        {
            // Whitespace-only text draws nothing, but the old sprites are already gone.
            return;
        }

        //Split the string by newlines and create the gameobjects
        string[] lines = str.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string line_content = lines[i];
            drawLine(line_content, i);
        }
    }

    /**
     * <summary>Initializes the class. Used for deserialized objects, since Unity doesnt call the constructor,
     * only the serializer.</summary>
     **/
    private void init()
    {
        //Initialize the class if it is the first time displaying the loaded class.
        if (this.spriteManagerDB == null)
        {
            // GameObject.Find returns null when the object is absent, so GetComponent throws here.
            // The field then stays null and the lookup is retried on the next SetText.
            try
            {
                this.spriteManagerDB = GameObject.Find("SpriteManagerDB").GetComponent<SpriteManagerDB>();
            }
            catch (Exception e)
            {
                spriteManagerDB = null;
                Debug.LogWarning("SpriteManagerDB is not found!");
                return;
            }
        }

        if (this.referenceObject == null)
        {
            referenceObject = this.gameObject;
        }
    }

    /**
     * <summary>If there are any existing sprites it removes them</summary>
     **/
    private void destroyExistingSprites()
    {
        //Remove practically everything, it is much more effective than not to do this
        foreach (SpriteableGameObject sgo in this.currentPlanes)
        {
            try
            {
                spriteManager.RemoveSprite(sgo.sprite);
                Destroy(sgo.gameObject);
            }
            catch (Exception e)
            {
                print("Error while cleaning the sprite manager");
            }
        }
    }

    /**
     * <summary>Draws a line of text</summary>
     **/
    private void drawLine(string line_content, int row_number)
    {
        // Blank lines draw nothing but still use their row index, so later lines keep their
        // offset.
        if (line_content.Trim() == string.Empty) return;

        //Get which letters are needed
        var chars = line_content.ToCharArray();
        //How far to the left does the last character extend
        float extendLeft = 0.0f;
        //Origo
        Vector3 origo = this.referenceObject.transform.position;
        //How much room is between characters
        float extendRight = 0.0f;
        //Whether this is the first character displayed
        bool isFirstLetter = true;
        int j = row_number;

        //Set what font to use
        spriteManager = spriteManagerDB.GetFontManager(this.font);
        var sprite_width = -1.0f;
        var charWidth = -1.0f;
        Dictionary<int, CharacterDescriptor> cdesc = new Dictionary<int, CharacterDescriptor>();
        List<SpriteableGameObject> sgos = new List<SpriteableGameObject>();

        // Each row is moved back along the axis by (size * size + lineSpacing) * row. Example:
        // size 1, lineSpacing 0.3 and row 2 give an offset of 2.6.
        switch (this.axis)
        {
            case Axis.Z:
                origo = new Vector3(this.referenceObject.transform.position.x,
                this.referenceObject.transform.position.y,
                this.referenceObject.transform.position.z - (size * size + lineSpacing) * j);
                break;
            case Axis.X:
                origo = new Vector3(this.referenceObject.transform.position.x - (size * size + lineSpacing) * j,
                this.referenceObject.transform.position.y,
                this.referenceObject.transform.position.z);
                break;
            case Axis.Y:
                origo = new Vector3(this.referenceObject.transform.position.x,
                this.referenceObject.transform.position.y - (size * size + lineSpacing) * j,
                this.referenceObject.transform.position.z);
                break;

        }
        int number_of_characters = 0;
        foreach (char c in chars)//Iterate through the characters
        {
            // Filtered again because SetText passes the unfiltered, wrapped string.
            if (validchars.Contains("" + c) == false)
            {
                continue;
            }
            //Get the character descriptor.
            CharacterDescriptor charDesc = CharacterDescriptorDB.getDescriptor(c, this.font);
            if (charDesc == null)
            {
                print("char descriptor is null: " + c);
                continue;
            }
            //Create a sprite that is shown. The idea is to reuse the sprite instance.
            SpriteableGameObject sgo = new SpriteableGameObject(new GameObject(c + "" + number_of_characters), null);

            // Scale, rotation and position are set while the object has no parent, so they are
            // world values. Assigning the parent later keeps the world position.
            sgo.gameObject.transform.localScale = new Vector3(size, size, size);
            //Rotate the characters to make them look like different orientations
            sgo.gameObject.transform.Rotate(new Vector3(this.characterRotation.x, this.characterRotation.y, this.characterRotation.z));
            sgo.gameObject.transform.position = origo;

            currentPlanes.Add(sgo);
            sgos.Add(sgo);
            //The extension of the character to the left. It is used to caculate the offset in the X axis.
            if (isFirstLetter == true)
            {
                isFirstLetter = false;
                extendLeft = charDesc.width;
            }
            GameObject go = sgo.gameObject;
            go.layer = this.referenceObject.layer; //ie 8
            go.transform.parent = null;

            //This is used add some space between the lines
            if (sprite_width < 0)
            {
                // Only the first character sets sprite_width; it is used later for the text width.
                sprite_width = (extendLeft + charDesc.width) / 280.0f * size * size;
            }
            // The advance from the previous character is (previous width + this width) / 280 *
            // size * size, plus spaceBetween after the first character. The first character uses
            // its own width twice. Example: widths 40 and 60 at size 1 give 100 / 280 ≈ 0.357,
            // plus 0.1.
            charWidth = (extendLeft + charDesc.width) / 280.0f * size * size;
            go.transform.position = new Vector3(origo.x + charWidth + extendRight, origo.y, origo.z);
            go.transform.parent = this.referenceObject.transform;


            origo = go.transform.position;
            extendLeft = charDesc.width;
            extendRight = this.spaceBetween;

            if (this.MaterialRenderQueue != null)
            {
                spriteManager.material.renderQueue = this.MaterialRenderQueue.Value;
            }

            // cdesc and sgos are filled together, so index i refers to the same character in both.
            cdesc[number_of_characters] = charDesc;
            number_of_characters += 1;
        }

        if (sgos.Count == 0)
        {
            return;
        }

        //Center the text
        var last_row_char_start_x = sgos[0].gameObject.transform.position.x;
        var last_row_char_end_x = sgos[sgos.Count - 1].gameObject.transform.position.x;
        // The width runs from the first to the last character, plus sprite_width and the last
        // charWidth. Center shifts by half of it, Right by all of it, and Left not at all.
        var textWidth = last_row_char_end_x - last_row_char_start_x + sprite_width + charWidth;
        switch (this.alignment)
        {
            case TextAlignment.Center: textWidth /= 2; break;
            case TextAlignment.Left:
                //no known action required...
                break;
        }

        if (this.alignment != TextAlignment.Left)
        {
            foreach (SpriteableGameObject sgo in sgos)
            {
                sgo.gameObject.transform.position = new Vector3(sgo.gameObject.transform.position.x - textWidth,
                    sgo.gameObject.transform.position.y,
                    sgo.gameObject.transform.position.z);
            }
        }

        //Sprites are added at the last, since this affects the sprite manager performance
        for (int i = 0; i < number_of_characters; i++)
        {
            // Positions, including the alignment shift, are final here. Each character samples 100
            // x 100 pixels on a 102 pixel step. Example: column 2 and row 3 give x 204 and y (10 -
            // 3) * 102 + 3 = 717.
            try
            {
                CharacterDescriptor charDesc = cdesc[i];
                SpriteableGameObject sgo = sgos[i];
                //Add the sprite
                sgo.sprite = spriteManager.AddSprite(
                    sgo.gameObject, this.size, this.size,
                    (charDesc.colOffset * 102),
                    (10 - charDesc.rowOffset) * 102 + 3,
                    100,
                    100, false);
            }
            catch (KeyNotFoundException e)
            {
                print(e.Message + "(" + gameObject.name + "):" + i);
            }
        }
    }

    /**
     * <summary>Removes any characters that are not compatible with the current font.</summary>
     **/
    private string removeNonValidChars(string str)
    {
        string str_out = string.Empty;

        //Convert newline characters to the same format
        str = str.Replace(System.Environment.NewLine, "\n");

        //Iterate... what the title says
        foreach (char c in str.ToCharArray())
        {
            // Platform newlines were turned into '\n' above, so they pass this filter. The last
            // test only matches when NewLine is one character long.
            if (validchars.Contains("" + c) || c == ("\n")[0] || c.ToString().Equals(System.Environment.NewLine))
            {
                str_out += c;
            }
        }

        return str_out;
    }

    /**
     * <summary>General idea is we want lines no longer than WRAP_SIZE. Pads spaces and adds newline
     * when a word would cause the line to be longer than the limit WRAP_SIZE.
     * </summary>
     * <param name="s">Text to be wrapped</param>
     * <returns>Wrapped text.</returns>
     **/
    private string wrapText(string s)
    {
        // Newlines are turned back into the platform form. SetText splits on '\n', so any '\r'
        // that results is skipped when drawing.
        s = s.Replace("\n", System.Environment.NewLine);//Refine the string to a single format only.

        // wrapSize 0 disables wrapping.
        if (this.wrapSize == 0)
        {
            return s;
        }
        // Splits on spaces only. A newline inside a word stays in it and does not reset length;
        // only a word that is exactly NewLine does. A word longer than wrapSize gets its own line
        // and is not broken. Example with wrapSize 10: "aaa bbbb" has length 8, then 8 + 1 + 3 =
        // 12 > 10 moves "ccc" to a new line.
        String[] words = s.Split(' ');
        String result = null;
        int length = 0; //keep track of length of current line
        for (int i = 0; i < words.Length; i++)
        {
            var word = words[i];
            if (result == null)
            { //special case when first word
                length += word.Length;
                result = word.TrimStart();
            }
            else if (word == System.Environment.NewLine)
            {//when new line is occuring the current string. Not sure if this behaves well.
                result += System.Environment.NewLine;
                length = 0;
            }
            else if (length == 0)
            { //special case when first word. Why this?
                length += word.Length;
                result += word.TrimStart();
            }
            else if (length + word.Length + 1 <= wrapSize)
                { //can next word fit on current line (+ 1 for space before)
                result = result + " " + word;
                length += word.Length + 1;
            }
            else
            { //new line
                result += System.Environment.NewLine;
                result += word.TrimStart();
                length = word.Length;
            }
        }
        return result;

    }
}
