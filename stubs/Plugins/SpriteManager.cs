// Stand-in for the Unify wiki's SpriteManager (a third-party Unity add-on, not available here): keeps the sprites added to it; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// Draws many sprites (quads that follow their client GameObjects) with one material; here it only keeps them.
public class SpriteManager : MonoBehaviour
{
	/// The material (texture atlas) every sprite of this manager is drawn with.
	public Material material;

	private readonly List<Sprite> sprites = new List<Sprite>();

	/// Adds a sprite of the given world size that follows client, showing the atlas area whose lower-left pixel is (leftPixelX, bottomPixelY).
	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
	{
		Sprite sprite = new Sprite(client, width, height, new Rect(leftPixelX, bottomPixelY, pixelWidth, pixelHeight), billboarded);
		sprites.Add(sprite);
		return sprite;
	}

	/// Removes the sprite from this manager.
	public void RemoveSprite(Sprite sprite)
	{
		sprites.Remove(sprite);
	}
}
