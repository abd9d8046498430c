/*
 * Holds inspector-set banana settings: an on switch, four named types, and per-banana timing,
 * size, speed, position bounds and move directions; it has no behaviour of its own.
 */
using UnityEngine;

public class BananaProperties : MonoBehaviour {

    public bool doBanana = false;

    public string[] bananaTypes = new string[] { "ChewingGum", "Hobble", "Hulk", "Bomb" };
    public float[] timeBetweenBananas;
    public float[] timeToDieBanana;
    public float sizeBanana;
    public float[] speedBanana;
    public Vector2 minPositionBanana;
    public Vector2 maxPositionBanana;
    public Vector2 moveDirectionBananaX;
    public Vector2 moveDirectionBananaY;
} ;
