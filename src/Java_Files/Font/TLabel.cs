/*
 * Lays out a text string as rows of TCharacter objects placed in world space, and keeps their
 * shared MeshBuilder GameObject parented and layered as configured. Property setters only raise
 * isChanged, and Update then calls draw at most once per frame. draw destroys the previous
 * characters through reset, splits the text into rows, creates one TCharacter per char, positions
 * them in organizeCharacters, and finally reparents the builder. The builder is looked up in the
 * TFontRepository singleton by fontType and meshBuilderRenderId, so getMeshBuilderObject returns
 * null until a builder has been registered under that pair. Deactivating the label stashes its
 * text and clears it, and reactivating brings it back.
 */
using AssemblyCSharp.Debug;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TLabel : MonoBehaviour
{
    /// <summary>
    /// Chooses where draw attaches the builder GameObject. UnderLabel and UnderLabelZeroPosition
    /// take the same branch in draw, and any value other than None also makes organizeCharacters
    /// measure positions from the builder's world position.
    /// </summary>
    public enum ParentMode
    {
        None = 0,
        SameLevel = 1,
        UnderLabel = 2,
        UnderLabelZeroPosition = 3
    }

    [SerializeField] private HorizontalAlignment horizontalAlignment;
    [SerializeField] private VerticalAlignment verticalAlignment = VerticalAlignment.BOTTOM;
    [SerializeField] private TFontType fontType = TFontType.Black;
    [SerializeField] private float size = 1f;
    [SerializeField] private string text = "Test Test Test";
    /// <summary>
    /// wrapSize is read only when this is LENGTH. Any other mode passes 0 to the length wrap and
    /// skips the width wrap entirely.
    /// </summary>
    [SerializeField] private WrapMode wrapMode;
    [SerializeField] private int wrapSize;
    /// <summary>
    /// Divided by 100 in organizeCharacters, so a value of 10 adds 0.1 width units between
    /// characters before everything is scaled by size.
    /// </summary>
    [SerializeField] private float characterSpacing = 0f;
    /// <summary>
    /// Each row sits size/2 + lineSpacing below the previous one, so with size 1 and 0.2 here rows
    /// are 0.7 apart.
    /// </summary>
    [SerializeField] private float lineSpacing = 0f;
    /// <summary>
    /// When null, draw leaves the builder's render queue as it is. When set, draw pushes the value
    /// to the repository after every rebuild.
    /// </summary>
    [SerializeField] private int? renderQueue = null;
    /// <summary>
    /// Second key, after fontType, under which the repository stores the builder. Awake replaces a
    /// null or empty value with "default".
    /// </summary>
    [SerializeField] private string meshBuilderRenderId;
    
    public ParentMode parentMode = ParentMode.None;

    public LayerMask layer;

    /// <summary>
    /// Written by both the Active setter and the Text setter while inactive, and read back when the
    /// label is activated again.
    /// </summary>
    private string textBeforeDeactivated;

    /// <summary>
    /// Rows of characters from the last draw. reset destroys their objects and empties the list
    /// before every rebuild.
    /// </summary>
    private List<List<TCharacter>> charactersByLines = new List<List<TCharacter>>();

    /// <summary>
    /// Starts true so that the first Update draws the serialized text.
    /// </summary>
    private bool isChanged = true;

    private bool isActive = true;

    /// <summary>
    /// True only inside forceRedrawImmediate, where it lets draw continue past the empty-text early
    /// return.
    /// </summary>
    private bool doRedrawImmediate = false;

    #region Accessors

    public string Text 
    {
        get 
        { 
            return this.text; 
        }
        set 
        {
            // We are trying to set text to label which is deactivated. Save it for future activation.
            if (isActive == false)
            {
                // A later value replaces an earlier stashed one, so the last text set while
                // inactive is the one restored.
                textBeforeDeactivated = value;
                return;
            }

            // Assigning an equal string leaves isChanged alone and costs no redraw.
            if (text != value) 
            {
                this.text = value;
                this.isChanged = true;
            }
        }
    }

    public HorizontalAlignment HorizontalAlignment 
    {
        get 
        { 
            return this.horizontalAlignment; 
        }
        set 
        {
            if (this.horizontalAlignment != value) 
            {
                this.horizontalAlignment = value;
                this.isChanged = true;
            }
        }
    }

    public VerticalAlignment VerticalAlgnment 
    {
        get 
        { 
            return this.verticalAlignment; 
        }
        set 
        {
            if (this.verticalAlignment != value) 
            {
                this.verticalAlignment = value;
                this.isChanged = true;
            }
        }
    }

    public TFontType FontType 
    {
        get 
        { 
            return this.fontType; 
        }
        set 
        {
            if (this.fontType != value) 
            {
                this.fontType = value;
                this.isChanged = true;
            }
        }
    }

    public float FontSize 
    {
        get 
        { 
            return this.size; 
        }
        set 
        {
            if (this.size != value) 
            {
                this.size = value;
                this.isChanged = true;
            }
        }
    }

    public WrapMode WrapMode 
    {
        get 
        { 
            return this.wrapMode; 
        }
        set 
        {
            if (this.wrapMode != value) 
            {
                this.wrapMode = value;
                this.isChanged = true;
            }
        }
    }

    public int WrapSize 
    {
        get 
        { 
            return this.wrapSize; 
        }
        set 
        {
            if (this.wrapSize != value) 
            {
                this.wrapSize = value;
                this.isChanged = true;
            }
        }
    }

    public float CharacterSpacing 
    {
        get 
        { 
            return this.characterSpacing; 
        }
        set 
        {
            if (this.characterSpacing != value) 
            {
                this.characterSpacing = value;
                this.isChanged = true;
            }
        }
    }

    public float LineSpacing 
    {
        get 
        { 
            return this.lineSpacing; 
        }
        set 
        {
            if (this.lineSpacing != value) 
            {
                this.lineSpacing = value;
                this.isChanged = true;
            }
        }
    }

    public int? RenderQueue 
    {
        get 
        { 
            return this.renderQueue; 
        }
        set 
        {
            if (this.renderQueue != value)
            {
                this.renderQueue = value;
                isChanged = true;
            }
        }
    }
    
    /// <summary>
    /// Position changes mark a redraw because organizeCharacters bakes the transform's world
    /// position into every character position.
    /// </summary>
    public Vector3 GlobalPosition 
    {
        get { return this.transform.position; }
        set 
        {
            if (this.transform.position != value) 
            {
                base.transform.position = value;
                this.isChanged = true;
            }
        }
    }

    public Vector3 GlobalRotation 
    {
        get { return this.transform.rotation.eulerAngles; }
        set 
        {
            // eulerAngles comes back normalised to 0–360, so a value such as (0, -90, 0) never
            // compares equal and every such assignment marks a redraw.
            if (this.transform.rotation.eulerAngles != value) 
            {
                base.transform.rotation = Quaternion.Euler(value);
                this.isChanged = true;
            }
        }
    }

    public Vector3 LocalPosition
    {
        get { return this.transform.localPosition; }
        set 
        {
            if (this.transform.localPosition != value) 
            {
                base.transform.localPosition = value;
                this.isChanged = true;
            }
        }
    }

    public Vector3 LocalRotation
    {
        get { return this.transform.localRotation.eulerAngles; }
        set 
        {
            if (this.transform.localRotation.eulerAngles != value) 
            {
                base.transform.localRotation = Quaternion.Euler(value);
                this.isChanged = true;
            }
        }
    }

    public Vector3 Scale
    {
        get { return this.transform.localScale; }
        set 
        {
            if (this.transform.localScale != value) 
            {
                base.transform.localScale = value;
                this.isChanged = true;
            }
        }
    }

    public String MeshBuilderRenderId 
    {
        get { return this.meshBuilderRenderId; }
        set 
        {
            if (this.meshBuilderRenderId != value) 
            {
                // reset runs while the old id is still set, so the characters built for the old
                // builder are destroyed before the label switches builders.
                this.reset();
                this.meshBuilderRenderId = value;
                this.isChanged = true;
            }
        }
    }

    public bool Active
    {
        get { return this.isActive; }
        set 
        {
            // We are changing status of the label.
            if (value != isActive)
            {
                if (value == true)
                {
                    // Restore the text if its null.
                    if (string.IsNullOrEmpty(this.Text) == true)
                    {
                        // Writes the field directly instead of going through the Text setter. The
                        // redraw comes from isChanged being set below.
                        this.text = textBeforeDeactivated;
                    }
                }
                else
                {
                    // Store current text and erase it.
                    textBeforeDeactivated = Text;
                    // isActive still holds true at this point, so the Text setter really clears
                    // the text. Assigning isActive first would send the empty string into
                    // textBeforeDeactivated instead.
                    this.Text = string.Empty;
                }

                // Save new activated status and force redraw.
                isActive = value;
                isChanged = true;
            }
        }
    }
    #endregion

    /// <summary>
    /// Runs before any builder lookup, so labels without an id share the "default" builder of their
    /// font type.
    /// </summary>
    private void Awake() 
    {
        if (this.meshBuilderRenderId == null || this.MeshBuilderRenderId == string.Empty) {
            this.meshBuilderRenderId = "default";
        }
    }

    private void Update() 
    {
        // Any number of property changes within one frame collapse into a single draw.
        if(isChanged) 
        {
            this.draw();
            this.isChanged = false;
        }
    }

    /// <summary>
    /// Forces a redraw event. Useful in the Editor and since Unity calls Awake only on the first activation of the GameObject, 
    /// after first instantation.
    /// </summary>
    public void forceRedraw() 
    {
        isChanged = true;
    }

    /// <summary>
    /// Forces the redraw immediately.
    /// </summary>
    public void forceRedrawImmediate() 
    {
        // The flag lets draw rebuild even when the text is empty. isChanged is not cleared, so a
        // pending Update redraw still happens.
        doRedrawImmediate = true;
        this.draw();
        this.doRedrawImmediate = false;
    }

    /// <summary>
    /// Returns the MeshBuilder instance for this label.
    /// If call is made in SetUp method, this method will return null because the MeshBuilder object is created upon first draw call.
    /// </summary>
    /// <returns>MeshBuilder instance for this label.</returns>
    public GameObject getMeshBuilderObject()
    {
        // Returns null until the repository holds a builder for this font type and id.
        MeshBuilder builder = TFontRepository.getInstance().getBuilder(this.fontType, this.meshBuilderRenderId);

        if (builder != null)
        {
            return builder.gameObject;
        }

        return null;
    }

    private void draw() 
    {
        if (_DEBUG.logTLabelDraws)
        {
            LogInterface.Console.writeToConsole("Redrawing TLabel. Text changed to: " + this.text);
        }

        // Old characters are destroyed first, so an empty text leaves the label blank.
        this.reset();
        if (this.text == null || this.text == string.Empty)
        {
            // Empty text ends the draw here, unless forceRedrawImmediate is running. In that case
            // wrapping, layout and builder parenting still run.
            if (doRedrawImmediate == false)
            {
                if (_DEBUG.logTLabelDraws)
                {
                    LogInterface.Console.writeToConsole("  Text is empty. Endnig draw.");
                }
                return;
            }
        }

        if (getMeshBuilderObject() != null)
        {
            // Detaches the builder before the rebuild. The switch at the end of draw reattaches it
            // according to parentMode.
            getMeshBuilderObject().transform.parent = null;
        }

        // Outside LENGTH mode 0 is passed, so the wrapSize setting has no effect.
        int currentTextWrapSize = this.wrapMode == WrapMode.LENGTH ? this.wrapSize : 0;
        if (_DEBUG.logTLabelDraws && WrapMode.LENGTH == this.wrapMode)
        {
            LogInterface.Console.writeToConsole("  Text wrap size: " + currentTextWrapSize);
        }
        List<string> textLines = WrapUtility.wrapByTextLength(this.text, currentTextWrapSize);

        if (_DEBUG.logTLabelDraws)
        {
            LogInterface.Console.writeToConsole("  Processing label content by lines:");
        }

        foreach(string line in textLines) 
        {
            if (_DEBUG.logTLabelDraws)
            {
                LogInterface.Console.writeToConsole("   Line content: " + line);
            }

            char[] chars = line.ToCharArray();
            List<TCharacter> chrs = new List<TCharacter>();

            foreach(char c in chars) 
            {
                // One TCharacter per char, each scaled uniformly by size and tagged with this
                // label's builder id.
                TCharacter temp = new TCharacter(c, fontType, meshBuilderRenderId) {
                    Scale = new Vector3(size, size, size),
                    MeshBuilderId = meshBuilderRenderId
                };
                chrs.Add(temp);
            }

            // Execute wrap by width. This is an optional method as WrapMode.LENGTH argument
            // works in a similar way to here.
            if (this.wrapMode == WrapMode.LENGTH)
            {
                currentTextWrapSize = this.wrapMode == WrapMode.LENGTH ? this.wrapSize : 0;
                if (_DEBUG.logTLabelDraws)
                {
                    LogInterface.Console.writeToConsole("   Wrapping text by line width.");
                    LogInterface.Console.writeToConsole("   Text wrap size: " + currentTextWrapSize);
                }
                // A text line can split again by measured character width, and each resulting row
                // becomes its own line in the layout.
                foreach (List<TCharacter> wrappedLine in WrapUtility.wrapByTextWidth(chrs, currentTextWrapSize))
                {

                    if (_DEBUG.logTLabelDraws)
                    {
                        string wrappedLinetext = string.Empty;
                        foreach (TCharacter c in wrappedLine)
                        {
                            wrappedLinetext += c.Character.ToString();
                        }
                        LogInterface.Console.writeToConsole("    Wrapped line: " + wrappedLinetext);
                    }
                    this.charactersByLines.Add(wrappedLine);
                }
            } 
            else 
            {
                this.charactersByLines.Add(chrs);
            }
        }
        if (_DEBUG.logTLabelDraws)
        {
            LogInterface.Console.writeToConsole("   Setting character positions...");
        }
        // Positioning runs only after all rows exist, because vertical alignment depends on the
        // final row count.
        this.organizeCharacters();

        GameObject builderObject = this.getMeshBuilderObject();

        if (builderObject != null) 
        {
            switch (parentMode) 
            {
                case ParentMode.SameLevel:
                    builderObject.transform.parent = base.transform.parent;
                    break;
                case ParentMode.UnderLabel:
                case ParentMode.UnderLabelZeroPosition:
                    builderObject.transform.parent = this.transform;
                    break;
                case ParentMode.None:
                    builderObject.transform.parent = TFontRepository.getInstance().tFontRepositoryGO.transform;
                    break;
            }

            builderObject.layer = layer;
            // A non-null builderObject means the repository has an entry for this pair, and
            // setBuilderRenderQueue indexes that entry directly.
            if (renderQueue.HasValue) TFontRepository.getInstance().setBuilderRenderQueue(fontType, meshBuilderRenderId, renderQueue.Value);
        }
    }

    private void organizeCharacters() 
    {
        float parentPosX = 0;
        float parentPosY = 0;
        float parentPosZ = 0;

        // The offsets stay zero unless a parent mode is set and a builder exists. In that case
        // they hold the builder's negated world position, so positions are measured from the
        // builder.
        if (this.parentMode != ParentMode.None && this.getMeshBuilderObject() != null) 
        {
            Vector3 parentPos = this.getMeshBuilderObject().transform.position;
            
            parentPosX = -parentPos.x;
            parentPosY = -parentPos.y;
            parentPosZ = -parentPos.z;
        }

        float y = (base.transform.position.y + parentPosY);
        float lines = lineSpacing;
        // Half the font size is the base row step and also the TOP offset.
        float verticalOffset = size / 2;

        switch (this.verticalAlignment) 
        {
            case VerticalAlignment.TOP:
                // TOP puts the first row size/2 below the transform, and later rows continue
                // downward.
                y = (base.transform.position.y - verticalOffset + parentPosY);
                break;
            case VerticalAlignment.CENTER:
                // Centres the block on the transform. With 3 rows, size 1 and lineSpacing 0, y
                // starts at 0.25·3 + 0 − 0.5 = 0.25 above the transform.
                y = (base.transform.position.y + verticalOffset / 2 * this.charactersByLines.Count
                    + lines / 2 * (this.charactersByLines.Count - 1) - verticalOffset + parentPosY);
                break;
            case VerticalAlignment.BOTTOM:
                // Starts high enough that the last row lands on the transform. With 3 rows, size 1
                // and lineSpacing 0.2, y starts 1.4 above, and the rows sit at 1.4, 0.7 and 0.
                y = (base.transform.position.y + verticalOffset * (this.charactersByLines.Count - 1) 
                    + lines * (this.charactersByLines.Count - 1) + parentPosY);
                break;
        }

        int lineIndex = 0;
        foreach(List<TCharacter> line in this.charactersByLines) 
        {
            float x = (base.transform.position.x + parentPosX);
            float charac = this.characterSpacing / 100;
            float lineWidth = this.getLineWidth(line, charac);

            switch (this.horizontalAlignment) 
            {
                case HorizontalAlignment.LEFT:
                    x = (base.transform.position.x + parentPosX);
                    break;
                case HorizontalAlignment.CENTER:
                    // For widths 0.5, 0.5, 0.5 with size 2 and characterSpacing 10, lineWidth is
                    // (1.5 + 0.2)·2 = 3.4, so the row starts 1.7 left of the transform.
                    x = (base.transform.position.x - (lineWidth / 2)) + parentPosX;
                    break;
                case HorizontalAlignment.RIGHT:
                    x = (base.transform.position.x - lineWidth) + parentPosX;
                    break;
            }

            float iter = 0;
            foreach(TCharacter chr in line) 
            {
                // Rows step down by size/2 + lineSpacing each. x advances by (width +
                // spacing)·size, the same measure getLineWidth uses but without its missing gap
                // after the last character.
                chr.Position = new Vector3(x + iter, (y - ((verticalOffset + lines) * lineIndex)), base.transform.position.z + parentPosZ);
                chr.MeshBuilderId = meshBuilderRenderId;
                iter += ((chr.Width + charac) * size);
            }

            lineIndex++;
        }
    }

    private void reset() 
    {
        // Called by draw and by the builder id setter. It destroys every character, then clears
        // the rows so no stale TCharacter stays referenced.
        foreach(List<TCharacter> line in this.charactersByLines) 
        {
            foreach(TCharacter chr in line) 
            {
                chr.destroy();
            }
            line.Clear();
        }
        this.charactersByLines.Clear();
    }

    private float getLineWidth(List<TCharacter> line, float charSpacing) 
    {
        float width = 0f;
        foreach(TCharacter chr in line) 
        {
            width += chr.Width;
        }
        // Adds the gaps only between characters, so n characters get n−1 gaps. An empty row gives
        // −charSpacing·size.
        return (width + (charSpacing * (line.Count - 1))) * this.size;
    }
}
