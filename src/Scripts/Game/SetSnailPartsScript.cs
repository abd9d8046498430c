/*
 * Shows one body, shell, adornment and extension on a snail rig, each picked by an index, and
 * swaps or blends the body material. The index setters store the value and call updateParts unless
 * the snail is hidden. updateParts clamps each index, hides every candidate and then shows the
 * selected one; adornments and extensions are created from Resources and parented while the rig is
 * briefly posed to a shared initial snapshot. setRequiredMaterial picks the default, custom or
 * blend material, and Update advances a timer that updateBlendedMaterial turns into the shader's
 * _Blend value and the finished events. Awake must cache the bone roots and default material
 * before Start's first updateParts.
 */
using AssemblyCSharp.Reference;
using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// Awake, Start and Update also run in the editor, so part changes and material blending show
/// outside play mode too.
/// </summary>
[ExecuteInEditMode()]
public class SetSnailPartsScript : MonoBehaviour
{
    public delegate void basicSetSnailPartsDelegate(SetSnailPartsScript sender);
    /// <summary>
    /// Raised from updateBlendedMaterial on every frame where the blend sits at its end in the
    /// current direction, not just once, because Update keeps calling it while blending is on.
    /// </summary>
    public event basicSetSnailPartsDelegate MaterialBlendFinished;
    public event basicSetSnailPartsDelegate BackwardsMaterialBlendFinished;

    /// <summary>
    /// Upper bounds for clamping in updateParts; index 0 means no part is shown, so valid shown
    /// indices are 1 to the count.
    /// </summary>
    public const int NUMBER_OF_HEADS = 18;
    public const int NUMBER_OF_SHELLS = 21;
    public const int NUMBER_OF_BODIES = 25;
    public const int NUMBER_OF_ADORNMENTS = 10;
    public const int NUMBER_OF_EXTENSIONS = 3;

    #region Old Property Fields
    /// <summary>
    /// updateParts never reads _head; the visible body comes from _body, which the head setter also
    /// writes unless separateHeadFromBody is set.
    /// </summary>
    public int _head = 1;

    public int _shell = 1;

    public int _body = 1;

    public int _adornment = 0;

    public int _extension = 0;

    /// <summary>
    /// When false, head drives _body and writes through the body setter are dropped.
    /// </summary>
    public bool separateHeadFromBody;

    /// <summary>
    /// Added to the extension's local position after its scale and rotation are set.
    /// </summary>
    public Vector3 extensionOffsett = Vector3.zero;
    #endregion

    #region Properties

    public int head
    {
        get
        {
            return _head;
        }
        set
        {
            _head = value;
            // Example: separateHeadFromBody false, head = 5 sets _body to 5, so updateParts shows
            // the fifth child of the root.
            if (!separateHeadFromBody)
            {
                _body = value;
            }
            if (!hidden)
            {
                updateParts();
            }
        }
    }

    public int body
    {
        get
        {
            return _body;
        }
        set
        {
            // Without separation the write is discarded, so the body can only change through head.
            if (!separateHeadFromBody)
            {
                return;
            }
            _body = value;
            if (!hidden)
            {
                updateParts();
            }
        }
    }

    public int shell
    {
        get
        {
            return _shell;
        }
        set
        {
            _shell = value;
            if (!hidden)
            {
                updateParts();
            }
        }
    }

    public int adornment
    {
        get
        {
            return _adornment;
        }
        set
        {
            _adornment = value;
            if (!hidden)
            {
                updateParts();
            }
        }
    }

    public int extension
    {
        get
        {
            return _extension;
        }
        set
        {
            _extension = value;
            if (!hidden)
            {
                updateParts();
            }
        }
    }

    public bool Hidden
    {
        set
        {
            // Setting true only sets the flag; already shown parts stay until the next
            // updateParts, while setting false rebuilds at once.
            hidden = value;
            if (!value)
            {
                updateParts();
            }
        }
    }

    public bool UseCustomMaterial
    {
        set
        {
            useCustomMaterial = value;
            // Assign CustomMaterial before turning this on, because the custom and blend paths log
            // an error and return when no custom material is set.
            setRequiredMaterial();
        }
    }

    public bool UseMaterialBlend
    {
        set
        {
            useMaterialBlend = value;
            setRequiredMaterial();
        }
    }

    public BlendDirection BlendDirection
    {
        get
        {
            return blendDirection;
        }
        set
        {
            // Changing direction does not move the timer; call resetBlendTimer to start from the
            // matching end.
            blendDirection = value;
        }
    }

    public Material CustomMaterial
    {
        set
        {
            customMaterial = value;
            setRequiredMaterial();
        }
    }

    public float MaterialBlendTime
    {
        get
        {
            return materialBlendTime;
        }

        set
        {
            // Zero and negative values both become 0.
            if (value > 0)
            {
                materialBlendTime = value;
            }
            else
            {
                materialBlendTime = 0;
            }
        }
    }
    #endregion

    private float materialBlendTime = 1.5f;
    /// <summary>
    /// Applied to an adornment or extension only when the part's rotation table has an entry for
    /// the current body.
    /// </summary>
    private Quaternion defaultAdornmentRotation = new Quaternion(90f, 90f, 90f, 0f);

    #region FRESH_NEW_STUFF

    // Caches for the various root objects representing the different components
    private Transform bodyRootObject = null;

    private Transform shellRootObject = null;

    private Transform adornmentRootObject = null;

    private Transform extensionRootObject = null;

    /// <summary>
    /// Static, so every snail shares one snapshot; the first Awake loads it from the
    /// initialSnailStructure text resource.
    /// </summary>
    public static TransformSnapshot INITIAL_SNAIL_TRANSFORM; 

    // A cache for the default sharedMaterial to use and replace the blend sharedMaterial with.
    private Material defaultMaterial = null;

    private Material customMaterial = null;

    /// <summary>
    /// Created once in setBlendMaterial and reused on later calls.
    /// </summary>
    private Material blendMaterial = null;

    // Blend materials related
    private float elapsedBlendTime = 0;

    private BlendDirection blendDirection;

    // a flag indicating whether the snail is hidden or not (on a page that does not require it)
    private bool hidden;

    // A flag indicating whether a sharedMaterial should be used
    private bool useCustomMaterial = false;

    // A flag indicating whether the sharedMaterial blending between snails is enabled
    private bool useMaterialBlend = false;

    // The currently shown adornment
    private GameObject adornmentObject = null;

    private GameObject extensionObject = null;
    #endregion

    // debug
    private bool dbg_updateParts = false;

    // Use this for initialization
    void Awake()
    {
        // Body variants are the direct children of this object, in order.
        bodyRootObject = transform;
        // Bone transforms that shells, adornments and extensions hang under; a missing shell root
        // makes getShellTransform log an error.
        shellRootObject = transform.FindRecursively("CATRigHead");
        adornmentRootObject = transform.FindRecursively("CATRigRArmPalm");
        extensionRootObject = transform.FindRecursively("CATRigHub002");
        // Loaded only while the shared snapshot is still null, so later snails reuse it.
        if(SetSnailPartsScript.INITIAL_SNAIL_TRANSFORM == null)
        {
            SetSnailPartsScript.INITIAL_SNAIL_TRANSFORM = TransformSnapshot.buildFromString((Resources.Load("initialSnailStructure") as TextAsset).text);
            SetSnailPartsScript.INITIAL_SNAIL_TRANSFORM.IgnoreRootGameObjectName = true;
        }
        // Must run after bodyRootObject is set; with the default _body of 1 it saves the material
        // of the first child.
        saveDefaultMaterial();
    }

	// Use this for initialization
    void Start()
    {
        // Shows the parts once with the serialized index values after Awake has cached the roots.
        updateParts();
    }
    #region Per frame methods
    void Update()
    {

        if (useMaterialBlend)
        {
            // Timer moves in seconds; example: blend time 1.5 and 0.75 s forward gives _Blend 0.5
            // once clamped in updateBlendedMaterial.
            if (blendDirection == BlendDirection.FORWARD)
            {
                elapsedBlendTime += Time.deltaTime;
            }
            else
            {
                elapsedBlendTime -= Time.deltaTime;
            }
            updateBlendedMaterial();
        }
        if (dbg_updateParts)
        {
            updateParts();
        }
    }

    public void resetBlendTimer()
    {
        // The timer is in seconds, so with the default 1.5 s a backward run starts at _Blend 0.667
        // and reaches 0 after 1 s.
        if(blendDirection == BlendDirection.FORWARD)
        {
            elapsedBlendTime = 0f;
        }
        if(blendDirection == BlendDirection.BACKWARD)
        {
            elapsedBlendTime = 1f;
        }
    }

    #endregion

    #region Parts display update methods

    // Toggles visibility of all relevant parts
    private void updateParts()
    {
        // Clamp values
        if (_body < 0)
        {
            _body = 0;
        }
        // Example: _body 30 becomes 25, and -2 becomes 0, which shows no body.
        if (_body > NUMBER_OF_BODIES)
        {
            _body = NUMBER_OF_BODIES;
        }

        // First, hide all bodies
        for (int i = 0; i < NUMBER_OF_BODIES; i++)
        {
            // Indices are 1-based and getBodyTransform returns null past the child count, so the
            // null check skips missing variants.
            Transform body = getBodyTransform(i + 1);
            if (body)
            {
                body.gameObject.SetActiveRecursively(false);
                if (body.renderer)
                {
                    body.renderer.enabled = false;
                }
            }
        }
        // Then, show the correct body, if enabled
        if (!hidden && _body != 0)
        {
            // Children were all hidden above, so only this one ends up active and rendered.
            getBodyTransform(_body).gameObject.SetActiveRecursively(true);
            getBodyTransform(_body).renderer.enabled = true;
        }

        // Clamp values
        if (_shell < 0)
        {
            _shell = 0;
        }
        if (_shell > NUMBER_OF_SHELLS)
        {
            _shell = NUMBER_OF_SHELLS;
        }

        // First, hide all shells
        for (int i = 0; i < NUMBER_OF_SHELLS; i++)
        {
            // Shells hidden here are children 1 to 21 of the shell root, since getShellTransform
            // does not subtract one.
            getShellTransform(i + 1).gameObject.SetActiveRecursively(false);
            if (getShellTransform(i + 1).renderer)
            {
                getShellTransform(i + 1).renderer.enabled = false;
            }
        }
        // Then, show the correct shell, if enabled.
        if (!hidden && _shell != 0)
        {
            //Efficiency is not required here, so it is ok to just call it here.
            string shellname0 = string.Format("shell_{0:D2}", _shell);
            string shellname1 = string.Empty;
            // The shown shell is found by name, not by child index: _shell 7 looks for a child
            // named shell_07.
            Transform shellTransform = shellRootObject.FindChild(shellname0 + shellname1);
            if ((shellTransform == null))
            {
                shellRootObject.FindChild(shellname0);
            }
            shellTransform.gameObject.SetActiveRecursively(true);
            shellTransform.renderer.enabled = true;
        }

        // Clamp values
        if (_adornment < 0)
        {
            _adornment = 0;
        }
        if (_adornment > NUMBER_OF_ADORNMENTS)
        {
            _adornment = NUMBER_OF_ADORNMENTS;
        }
        // Destroy any previously existing adornment. Required to prevent memory leaks :)
        if (adornmentObject != null)
        {
            // Destroyed immediately so a rebuild never leaves two adornments, and because deferred
            // Destroy is not allowed in edit mode.
            DestroyImmediate(adornmentObject);
        }
        if (!hidden && _adornment != 0)
        {
            // Prefab path uses a two-digit index, so _adornment 3 loads
            // Adornments/snail_props_head_03.
            adornmentObject = (GameObject)Instantiate(Resources.Load(string.Format("Adornments/snail_props_head_{0:D2}", _adornment)));
            // Per-body scale and rotation tables for this adornment, keyed by the current _body
            // value.
            SnailParts snailParts = AssemblyCSharp.Reference.BodypartLoader.DecodeFromCode(BodypartLoader.CodeFromBodyPart(SelectedPartMode.ADORNMENT, _adornment));

            // Load current snail structure and move the parts
            TransformSnapshot previousTransforms = new TransformSnapshot(transform);
            // Poses the rig to the shared initial snapshot so the part is placed against one
            // reference pose, then the saved current pose is restored once placement is done.
            SetSnailPartsScript.INITIAL_SNAIL_TRANSFORM.restoreTransform(gameObject, TransformSnapshot.SnapshotRestoreMode.GLOBAL);

            // The layer is copied so cameras that cull by layer show the adornment together with
            // the bone it hangs under.
            adornmentObject.transform.parent = adornmentRootObject;
            adornmentObject.layer = adornmentRootObject.gameObject.layer;
            
            if (snailParts.positionOffset.ContainsKey(_body))
            {
                adornmentObject.transform.localPosition = Vector3.zero;
            }
            else
            {
                adornmentObject.transform.localPosition = Vector3.zero;
            }
            if (snailParts.scaleOffset.ContainsKey(_body))
            {
                // Scale comes from the table when the current body has an entry, otherwise unit
                // scale.
                adornmentObject.transform.localScale = snailParts.scaleOffset[_body];
            }
            else
            {
                adornmentObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            // Without an entry the rotation is left as it came out of parenting.
            if (snailParts.rotationOffset.ContainsKey(_body))
            {
                adornmentObject.transform.localRotation = defaultAdornmentRotation;
            }

            // Restore original transforms
            previousTransforms.restoreTransform(gameObject, TransformSnapshot.SnapshotRestoreMode.GLOBAL);
        }

        // Clamp values
        if (_extension < 0)
        {
            _extension = 0;
        }
        if (_extension > NUMBER_OF_EXTENSIONS)
        {
            _extension = NUMBER_OF_EXTENSIONS;
        }
        // Destroy any previously existing extension. Required to prevent memory leaks :)
        DestroyImmediate(extensionObject);
        if (!hidden && _extension != 0)
        {
            // Example: _extension 2 loads Extensions/tier_02.
            extensionObject = (GameObject)Instantiate(Resources.Load(string.Format("Extensions/tier_{0:D2}", _extension)));
            SnailParts snailParts = AssemblyCSharp.Reference.BodypartLoader.DecodeFromCode(BodypartLoader.CodeFromBodyPart(SelectedPartMode.EXTENSION, _extension));

            // Load current snail structure and move the parts
            TransformSnapshot previousTransforms = new TransformSnapshot(transform);
            SetSnailPartsScript.INITIAL_SNAIL_TRANSFORM.restoreTransform(gameObject, TransformSnapshot.SnapshotRestoreMode.GLOBAL);

            extensionObject.transform.parent = extensionRootObject;
            extensionObject.layer = extensionRootObject.gameObject.layer;

            // Looked up by _body as well; without an entry the extension is scaled to 0.03.
            if (snailParts.scaleOffset.ContainsKey(_body))
            {
                extensionObject.transform.localScale = snailParts.scaleOffset[_body];
            }
            else
            {
                extensionObject.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
            }
            if (snailParts.rotationOffset.ContainsKey(_body))
            {
                extensionObject.transform.localRotation = defaultAdornmentRotation;
            }

            extensionObject.transform.localPosition = extensionObject.transform.localPosition + extensionOffsett;

            // Restore original transforms
            previousTransforms.restoreTransform(gameObject, TransformSnapshot.SnapshotRestoreMode.GLOBAL);
        }
    }

    #endregion

    #region sharedMaterial shits

    // Takes the current snail's sharedMaterial shader parameter for the blend factor (0-1) and applies it to the sharedMaterial
    private void updateBlendedMaterial()
    {
        // Nothing happens until setBlendMaterial has created the blend material.
        if (blendMaterial == null)
        {
            return;
        }
        elapsedBlendTime = Mathf.Clamp(elapsedBlendTime, 0f, materialBlendTime);
        // Clamping keeps the fraction in 0 to 1; example: elapsed 2.0 with blend time 1.5 is
        // clamped to 1.5, giving 1.0.
        float val = elapsedBlendTime / materialBlendTime;
        blendMaterial.SetFloat("_Blend", val);
        // The 0.00005 tolerance makes the exact ends count as finished after clamping.
        if ((val - 0.00005f) < 0.0f && blendDirection == BlendDirection.BACKWARD && BackwardsMaterialBlendFinished != null)
        {
            BackwardsMaterialBlendFinished(this);
        }
        if ((val + 0.00005f) > 1 && blendDirection == BlendDirection.FORWARD && MaterialBlendFinished != null)
        {
            MaterialBlendFinished(this);
        }
    }

    // Body parts are the children of the root, numbered from 1
    private Transform getBodyTransform(int body_id)
    {
        // 1-based: body_id 3 returns child index 2, and ids above the child count return null.
        if (bodyRootObject.childCount >= body_id)
        {
            return bodyRootObject.GetChild(body_id - 1);
        }
        return null;
    }

    private Transform getShellTransform(int shell_id)
    {
        if (shellRootObject)
        {
            // Uses shell_id directly as the child index, unlike getBodyTransform.
            return shellRootObject.GetChild(shell_id);
        }
        Debug.LogError("Couldn't find the shellroot for " + gameObject.name);
        return null;
    }

    private Transform getAdornmentTransform(int adornment_id)
    {
        return null;
    }

    private void setCustomMaterial()
    {
        if (customMaterial == null)
        {
            Debug.LogError("Trying to use custom material but it is not set!");
            return;
        }
        // Sets the tiling on the shared material, so every renderer using that material sees it.
        customMaterial.mainTextureScale = new Vector2(4, 4);
        getBodyTransform(_body).renderer.sharedMaterial = customMaterial;
    }

    // Sets the Blend Material
    private void setBlendMaterial()
    {
        if (customMaterial == null)
        {
            Debug.LogError("Trying to material blending but custom sharedMaterial is not set!");
            return;
        }
        if (blendMaterial == null)
        {
            // The shader is looked up by name and the material built once; later calls only
            // refresh its textures.
            Shader blendShader = Shader.Find("Custom/BlendMaterialShader");
            blendMaterial = new Material(blendShader);
        }
        // The default texture goes in the first slot and the custom one in the second, so _Blend 0
        // shows the default and 1 the custom, matching FORWARD moving towards 1.
        blendMaterial.SetTexture("_TexMat1", defaultMaterial.mainTexture);
        blendMaterial.SetTexture("_TexMat2", customMaterial.mainTexture);
        blendMaterial.SetTextureScale("_TexMat2", new Vector2(8, 8));
        // Uses renderer.material, unlike the sharedMaterial assignments in the other setters.
        getBodyTransform(_body).renderer.material = blendMaterial;
    }

    private void setDefaultMaterial()
    {
        getBodyTransform(_body).renderer.sharedMaterial = defaultMaterial;
    }

    // Determine which sharedMaterial to use
    private void setRequiredMaterial()
    {
        // Custom off gives the default material; custom on gives the blend material when blending
        // is on, otherwise the plain custom material.
        if (useCustomMaterial)
        {

            if (useMaterialBlend)
            {
                setBlendMaterial();
            }
            else
            {
                setCustomMaterial();
            }
        }
        else
        {
            setDefaultMaterial();
        }
    }

    // Save an instance of the snails default sharedMaterial to be workable on later
    private void saveDefaultMaterial()
    {
        // Captured once in Awake from the body selected then; later body changes do not refresh
        // it.
        defaultMaterial = getBodyTransform(_body).renderer.sharedMaterial;
    }
    #endregion

    #region MinigamePower Usage Methods
    public void HandleUseSpecialAbility(SelectedPartMode bodyPartMode, int bodyPartCode, int abilityId = 1)
    {
        // Each case checks the given code against the current selection; SKIN needs both body and
        // shell to equal the code.
        switch (bodyPartMode)
        {
            case SelectedPartMode.BODY:
                if (_body == bodyPartCode)
                {
                }
                break;

            case SelectedPartMode.SHELL:
                if (_shell == bodyPartCode)
                {
                }
                break;

            case SelectedPartMode.SKIN:
                if (_body == bodyPartCode && _shell == bodyPartCode)
                {
                    switch (bodyPartCode)
                    {
                        case 7:
                            {
                                switch (abilityId)
                                {
                                    case 1:
                                        {
                                        }
                                        break;
                                    default:
                                        {
                                        }
                                        break;
                                }
                            }
                            break;
                        default:
                            {
                            }
                            break;
                    }
                }
                break;

            case SelectedPartMode.ADORNMENT:
                if (_adornment == bodyPartCode)
                {
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// (Attempts to) hide the currently shown adornment.
    /// </summary>
    public void HideAdornment()
    {
        if (adornmentObject != null)
        {
            // Only deactivates the adornment; the next updateParts destroys it and creates a
            // fresh, active one if one is still selected.
            adornmentObject.SetActive(false);
        }
    }

    #endregion
}
