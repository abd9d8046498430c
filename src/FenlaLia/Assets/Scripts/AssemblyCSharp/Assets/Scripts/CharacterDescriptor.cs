/*
 * Describes one glyph: its character, width, height and grid cell, with the row stored flipped as
 * 9 minus the given row.
 */
using UnityEngine;

public class CharacterDescriptor{

	public char character;
	public int width;
	public int height;
	public int rowOffset;
	public int colOffset;

	public CharacterDescriptor (char c, int w, int h, int row, int col){
		width = w;
		height = h;
		character = c;
		rowOffset = 9 - row;
		colOffset = col;
	}
}
