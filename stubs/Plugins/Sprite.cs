// Stand-in for the Sprite of the Unify wiki's SpriteManager (a third-party Unity add-on, not available here): holds what AddSprite was given.
using UnityEngine;

/// One quad of a SpriteManager: its client object, world size and atlas area (in pixels, lower-left origin).
public class Sprite
{
	public GameObject client;
	public float width;
	public float height;
	public Rect pixelArea;
	public bool billboarded;

	public Sprite(GameObject client, float width, float height, Rect pixelArea, bool billboarded)
	{
		this.client = client;
		this.width = width;
		this.height = height;
		this.pixelArea = pixelArea;
		this.billboarded = billboarded;
	}
}
