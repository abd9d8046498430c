/*
 * A Unity component that maps each font kind to a SpriteManager taken from its public fields, so
 * code holding a FontType can find the matching manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteManagerDB : MonoBehaviour
{
	public SpriteManager greenSpriteManager;
	public SpriteManager green2SpriteManager;
	public SpriteManager redSpriteManager;
	public SpriteManager blackSpriteManager;
	public SpriteManager whiteSpriteManager;
	public SpriteManager white2SpriteManager;
	
	private Dictionary <CharacterDescriptorDB.FontType, SpriteManager> fontManagers = new Dictionary<CharacterDescriptorDB.FontType, SpriteManager>();
	
	// Use this for initialization
	void Awake ()
	{
		// The map is filled in Awake, so calling GetFontManager before Awake finds an empty
		// dictionary and throws KeyNotFoundException; an unassigned field is stored and returned
		// as null.
		fontManagers[CharacterDescriptorDB.FontType.green] = greenSpriteManager;
		fontManagers[CharacterDescriptorDB.FontType.green2] = green2SpriteManager;
		fontManagers[CharacterDescriptorDB.FontType.red] = redSpriteManager;
		fontManagers[CharacterDescriptorDB.FontType.black] = blackSpriteManager;
		fontManagers[CharacterDescriptorDB.FontType.white] = whiteSpriteManager;
		fontManagers[CharacterDescriptorDB.FontType.white2] = white2SpriteManager;
	}
	
	public SpriteManager GetFontManager (CharacterDescriptorDB.FontType font)
	{
		return fontManagers[font];
	}
}
