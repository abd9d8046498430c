using UnityEngine;

/// <summary>
/// Utility class to compute texture atlas uv coordinates.
/// 
/// Good for masked textures.
/// </summary>
public class UVUtility
{
	/// <summary>
	/// Default width of the atlas texture
	/// </summary>
	public static int DEFAULT_ATLAS_WIDTH = 1024;
	/// <summary>
	/// Default height of the atlas texture
	/// </summary>
	public static int DEFAULT_ATLAS_HEIGHT = 1024;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="UVUtility"/> class.
	/// </summary>
	public UVUtility ()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="UVUtility"/> class.
	/// </summary>
	/// <param name='left'>
	/// X-coordinate of the area that needs to be turned into a UV Map.
	/// </param>
	/// <param name='bottom'>
	/// Bottom of the region in the window coordinate system.
	/// </param>
	/// <param name='width'>
	/// Width of the area that needs to be turned into a UV Map.
	/// </param>
	/// <param name='height'>
	/// Height of the area that needs to be turned into a UV Map.
	/// </param>
	/// <param name='atlasWidth'>
	/// Texture Atlas Width.
	/// </param>
	/// <param name='atlasHeight'>
	/// Texture Atlas Height.
	/// </param>
	public UVUtility (int left, int bottom, int width, int height, int atlasWidth, int atlasHeight)
	{
		u_inPixels = left;
		v_inPixels = bottom;
		width_inPixels = width;
		height_inPixels = height;
		this.atlasWidth = atlasWidth;
		this.atlasHeight = atlasHeight;
		
		// Example: left 256, bottom 512, width 128 and height 64 in a 1024 atlas give UV (0.25,
		// 0.5) and size (0.125, 0.0625).
		calculateNormalizedCoordinates ();
	}

    public UVUtility(int left, int bottom, int width, int height)
    {
        u_inPixels = left;
        v_inPixels = bottom;
        width_inPixels = width;
        height_inPixels = height;
        // The static defaults are read at construction, so changing them later does not affect
        // this instance.
        this.atlasWidth = DEFAULT_ATLAS_WIDTH;
        this.atlasHeight = DEFAULT_ATLAS_HEIGHT;

        calculateNormalizedCoordinates();
    }

    public UVUtility(float left, float bottom, float width, float height)
    {
        // Takes normalized values, not pixels; the pixel fields are derived from them by
        // truncation.
        normalizedUV = new Vector2 (left, bottom);
        normalizedSize = new Vector2(width, height);
        this.atlasWidth = DEFAULT_ATLAS_WIDTH;
        this.atlasHeight = DEFAULT_ATLAS_HEIGHT;

        calculatePixelCoordinates();
    }

    private int u_inPixels;
    /// <summary>
    /// Gets or sets the u_inPixels.
    /// </summary>
    /// <value>
    /// The u_inPixels.
    /// </value>
    public int UinPixels
    {
        get
        {
            return u_inPixels;
        }
        set
        {
            u_inPixels = value;
            // Every pixel setter recomputes both normalized vectors, so the pixel values are the
            // source after it.
            calculateNormalizedCoordinates();
        }
    }

    private int v_inPixels;
    /// <summary>
    /// Gets or sets the v_inPixels.
    /// </summary>
    /// <value>
    /// The v_inPixels.
    /// </value>
    public int VinPixels
    {
        get
        {
            return v_inPixels;
        }
        set
        {
            v_inPixels = value;
            calculateNormalizedCoordinates();
        }
    }

    private int width_inPixels;
    /// <summary>
    /// Gets or sets the width_inPixels.
    /// </summary>
    /// <value>
    /// The width_inPixels.
    /// </value>
    public int WidthInPixels
    {
        get
        {
            return width_inPixels;
        }
        set
        {
            width_inPixels = value;
            calculateNormalizedCoordinates();
        }
    }

    private int height_inPixels;
    /// <summary>
    /// Gets or sets the height_inPixels.
    /// </summary>
    /// <value>
    /// The height_inPixels.
    /// </value>
    public int HeightInPixels
    {
        get
        {
            return height_inPixels;
        }
        set
        {
            height_inPixels = value;
            calculateNormalizedCoordinates();
        }
    }

    private int atlasWidth;
    /// <summary>
    /// Gets or sets the width of the atlas.
    /// </summary>
    /// <value>
    /// The width of the atlas.
    /// </value>
    public int AtlasWidth
    {
        get
        {
            return atlasWidth;
        }
        set
        {
            atlasWidth = value;
            // Recomputing from pixels keeps the pixel region fixed: doubling the atlas width
            // halves normalized x and width.
            calculateNormalizedCoordinates();
        }
    }

    private int atlasHeight;
    /// <summary>
    /// Gets or sets the height of the atlas.
    /// </summary>
    /// <value>
    /// The height of the atlas.
    /// </value>
    public int AtlasHeight
    {
        get
        {
            return atlasHeight;
        }
        set
        {
            atlasHeight = value;
            calculateNormalizedCoordinates();
        }
    }

    private Vector2 normalizedUV = Vector2.zero;
	/// <summary>
	/// Gets or sets the normalized U,V coordinate for this subtexture.
	/// </summary>
	/// <value>
	/// The normalized u,v coordinate.
	/// </value>
	public Vector2 NormalizedUV
	{
		get
		{
			return normalizedUV;
		}
		set
		{
			normalizedUV = value;
			// Also recomputes width and height in pixels from normalizedSize.
			calculatePixelCoordinates();
		}
	}

    private Vector2 normalizedSize = Vector2.zero;
	/// <summary>
	/// Gets or sets the size of the normalized.
	/// </summary>
	/// <value>
	/// The size of the normalized.
	/// </value>
	public Vector2 NormalizedSize{
		get
		{
			return normalizedSize;
		}
		set
		{
			normalizedSize = value;
			calculatePixelCoordinates();
		}
	}	
	
	/// <summary>
	/// Converts a region specified by its top-left corner to a UVUtility coordinate.
	/// 
	/// Your texture (pixel) coordinate system starts from the bottom left, +Y going upwards and +X going right.
	/// 
	/// However window coordinates start from the top left, +Y going downwards and +X going right. This is where
	/// this method converts the pixel coordinates to UV coordinates based on the window coordinates.
	/// </summary>
	/// <returns>
	/// The pixels in window coordinate.
	/// </returns>
	/// <param name='left'>
	/// X-coordinate of the area that needs to be turned into a UV Map. This is based from the bottom left 
	/// of the window coordinate system.
	/// </param>
	/// <param name='top'>
	/// Top of the region of the image.
	/// </param>
	/// <param name='width'>
	/// Width of the area that needs to be turned into a UV Map.
	/// </param>
	/// <param name='height'>
	/// Height of the area that needs to be turned into a UV Map.
	/// </param>
	/// <param name='atlasWidth'>
	/// Texture Atlas Width.
	/// </param>
	/// <param name='atlasHeight'>
	/// Texture Atlas Height.
	/// </param>
	public UVUtility setPixelsInWindowCoordinate(int left, int top, int width, int height, int atlasWidth = -1, int atlasHeight = -1)
	{
		//make sure we're using the right atlas values
		if(atlasWidth > 0)
			this.atlasWidth = atlasWidth;
		else
			this.atlasWidth = UVUtility.DEFAULT_ATLAS_WIDTH;
		// A non-positive size falls back to the default, replacing any atlas size set earlier;
		// width follows the same rule.
		if(atlasHeight > 0)
			this.atlasHeight = atlasHeight;
		else
			this.atlasHeight = UVUtility.DEFAULT_ATLAS_HEIGHT;
		
		//get window coordinates
		u_inPixels = left;
		// Flips from top-down to bottom-up: top 0 and height 100 in a 1024 atlas give v = 924.
		v_inPixels = this.atlasHeight - (top + height);	
		width_inPixels = width;
		height_inPixels = height;
		
		calculateNormalizedCoordinates();
		
		return this;
	}
	
	private void calculateNormalizedCoordinates()
	{
		// Float division, so an atlas size of 0 yields infinity or NaN rather than an exception.
		normalizedUV = new Vector2((float)u_inPixels/(float)atlasWidth, (float)v_inPixels/(float)atlasHeight);
		normalizedSize = new Vector2((float)width_inPixels/(float)atlasWidth, (float)height_inPixels/(float)atlasHeight);
	}

    private void calculatePixelCoordinates()
    {
        // The int cast truncates, so round trips can drift: 0.3 * 1024 = 307.2 becomes 307, which
        // normalizes back to about 0.2998.
        u_inPixels = (int)(normalizedUV.x * atlasWidth);
        v_inPixels = (int)(normalizedUV.y * atlasHeight);
        width_inPixels = (int)(normalizedSize.x * atlasWidth);
        height_inPixels = (int)(normalizedSize.y * atlasHeight);
    }
}
