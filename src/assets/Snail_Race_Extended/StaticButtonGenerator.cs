/*
 * Holds a static table from int keys to Vector2 values, filled once by the static constructor
 * before the class is first used. The instance fields are inspector references, and Start does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;	

public class StaticButtonGenerator : MonoBehaviour 
{
    public GameObject pumpButton;
    public PumpButton push;

    public GameObject toolBar;
    public SpriteManager spriteManager;

    public static Dictionary<int, Vector2> skillIcons;

    static StaticButtonGenerator()
    {
        // Only keys 10–13 and 20–27 are filled; reading any other key through the indexer throws
        // KeyNotFoundException.
        skillIcons = new Dictionary<int, Vector2>();
        skillIcons[10] = new Vector2(0, 426);
        skillIcons[11] = new Vector2(0, 284);
        skillIcons[12] = new Vector2(411, 284);
        skillIcons[13] = new Vector2(411, 426);

        skillIcons[20] = new Vector2(137, 142);
        skillIcons[21] = new Vector2(274, 142);
        skillIcons[22] = new Vector2(411, 142);
        skillIcons[23] = new Vector2(0, 142);
        skillIcons[24] = new Vector2(274, 284);
        skillIcons[25] = new Vector2(274, 426);
        skillIcons[26] = new Vector2(137, 426);
        skillIcons[27] = new Vector2(137, 284);
    }

    // Use this for initialization
	void Start () 
    {
	}
}
