/*
 * Represents one text character as a textured quad that a MeshBuilder can merge. Construction
 * looks up the UV database for the font type, builds a unit plane and subscribes the character to
 * the shared TFontRepository, and destroy must be called to unsubscribe it. Setting Position,
 * Rotation or Scale raises OnMeshChanged, so a listening builder marks itself for a rebuild.
 * getMeshData maps the glyph's atlas rectangle onto the plane's corners, widens the quad by the
 * glyph's aspect ratio, then moves it into place.
 */
using UnityEngine;

public class TCharacter : IManaged {
    #region Constants
	private const int WIDTH_SCALE = 1000;
	#endregion

	#region Properties
	private static TFontType defaultFontType = TFontType.STANDARD;
	
	private TFontType fontType;
    private TFontRepository repository;
    private IUVDatabase uvDatabase;
    private char character;
    
	// MeshDatas
	private MeshData mesh;

	// MeshBuilding
	private string meshBuilderId = "default";
	
	// Meta memeber variables
	private Vector3 position = Vector3.zero;
	private Vector3 rotation = Vector3.zero;
	private Vector3 scale = new Vector3(1, 1, 1);

	public event MeshChangedDelegate OnMeshChanged;

	public char Character {
		get{ return character; }
	}
	
	public string MeshBuilderId
	{
		get 
		{
			return meshBuilderId;
		}
		set
		{
			meshBuilderId = value;
		}
	}
	
	public TFontType FontType {
		get { 
			return fontType; 
		}
		set { 
			fontType = value; 
			// Swapping the database raises no OnMeshChanged, so a builder picks up the new glyph
			// only on its next rebuild.
			uvDatabase = TFontRepository.getFontDatabase(fontType);
		}
	}
		
    public float Width
    {
		get
		{
			UVUtility uvUtility = uvDatabase.getUV(character.ToString());
			// This is the width-to-height ratio: a glyph 0.05 wide and 0.1 tall gives 0.5.
			float charWidth = uvUtility.NormalizedSize.x / uvUtility.NormalizedSize.y;
            return charWidth;
		}
	}
    public Vector3 Position
    {
        get
        {
            return position;
        }
        set
        {
            position = value;
			if (OnMeshChanged != null)
			{
				OnMeshChanged(this);
			}
        }
    }
    public Vector3 Rotation
    {
        get
        {
            return rotation;
        }
        set
        {
            rotation = value;
			if (OnMeshChanged != null)
			{
				OnMeshChanged(this);
			}
        }
    }
    public Vector3 Scale
    {
        get
        {
            return scale;
        }
        set
        {
            scale = value;
			if (OnMeshChanged != null)
			{
				OnMeshChanged(this);
			}
        }
    }

	#endregion
	
	#region Methods
    public TCharacter(char c)
    {
    	fontType = defaultFontType;
    	character = c;
    	initFont();
    }
    public TCharacter(char c, TFontType type)
    {
    	fontType = type;
    	character = c;
    	initFont();
    }
    public TCharacter(char c, TFontType type, string builderId)
    {
    	fontType = type;
    	character = c;
    	meshBuilderId = builderId;
    	initFont();
    }
    
    public MeshData getMeshData()
	{
		UVUtility uvUtility = uvDatabase.getUV(character.ToString());
		
		// The corner order matches createPlane's vertices (top-left, bottom-left, top-right,
		// bottom-right), so the atlas rectangle that starts at NormalizedUV covers the quad.
		mesh.uvs = new Vector2[]{
			new Vector2(uvUtility.NormalizedUV.x, uvUtility.NormalizedUV.y + uvUtility.NormalizedSize.y),
			uvUtility.NormalizedUV,
			new Vector2(uvUtility.NormalizedUV.x + uvUtility.NormalizedSize.x, uvUtility.NormalizedUV.y + uvUtility.NormalizedSize.y),
			new Vector2(uvUtility.NormalizedUV.x + uvUtility.NormalizedSize.x, uvUtility.NormalizedUV.y)
		};
		
		// Only x takes the aspect ratio; with Scale (1,1,1), a glyph twice as tall as it is wide
		// yields a 0.5 by 1 quad.
		Vector3 scale = new Vector3(uvUtility.NormalizedSize.x / uvUtility.NormalizedSize.y * this.scale.x, this.scale.y, this.scale.z);
		// getTransformedMesh returns new arrays, so the cached plane's vertices stay untransformed
		// between calls.
		return mesh.getTransformedMesh(new MeshTransform(position, rotation, scale));
    }
    
    public static void setDefaultFontType(TFontType type)
    {
    	// Affects only characters created afterwards with the one-argument constructor.
    	defaultFontType = type;
    }
	
	// Manually called to destroy all TCharacters
	public void destroy()
	{
		repository.unSubscribe(this);
	}
	
	private void initFont()
	{
		repository = TFontRepository.getInstance();
		uvDatabase = TFontRepository.getFontDatabase(fontType);
		mesh = MeshData.createPlane();
		repository.subscribe(this);
	}
    #endregion
}
