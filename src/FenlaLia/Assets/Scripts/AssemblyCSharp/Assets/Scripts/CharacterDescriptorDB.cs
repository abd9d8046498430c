/*
 * Builds static glyph-metric tables for printable ASCII once per run and lets callers fetch one
 * glyph's descriptor by character and font kind. The static constructor fills two character
 * dictionaries: one is shared by green, white, black and red, and the other by green2 and white2.
 * getDescriptor only reads them. Entries follow ASCII order on a ten-column grid, so each table
 * holds 95 characters, from space to tilde.
 */
using System.Collections.Generic;

public class CharacterDescriptorDB
{
	/// <summary>
	/// There are six font kinds but only two distinct metric tables; the static constructor decides
	/// which kinds share which table.
	/// </summary>
	public enum FontType { white, green, green2, red, black, white2}
	
	/// <summary>
	/// Maps each font kind to a character table. Several keys hold the very same dictionary object,
	/// so adding or changing an entry through one font changes it for every font that shares that
	/// table.
	/// </summary>
	static Dictionary<FontType, Dictionary<char, CharacterDescriptor>> database;
	
	/// <summary>
	/// Runs once, before the class is first used, and must give every FontType value an entry,
	/// because getDescriptor indexes database[font] without checking. An exception here, such as
	/// Add meeting a duplicate character, surfaces as a TypeInitializationException and leaves the
	/// class unusable for the rest of the run.
	/// </summary>
	static CharacterDescriptorDB ()
	{
		database = new Dictionary<FontType, Dictionary<char, CharacterDescriptor>>();
		
		
		// First table. Every glyph is 140 high and has its own width. The grid cell follows from
		// the character code: index = code − 32, row = index / 10, column = index % 10.
		Dictionary<char, CharacterDescriptor> fonts = new Dictionary<char, CharacterDescriptor>();
		// Space is code 32, so it is index 0 at row 0, column 0; the descriptor constructor turns
		// row 0 into rowOffset 9.
		fonts.Add(' ', new CharacterDescriptor(' ', 70, 140, 0, 0 ));
		fonts.Add('!', new CharacterDescriptor('!', 22, 140, 0, 1 ));
		fonts.Add('"', new CharacterDescriptor('"', 42, 140, 0, 2 ));
		fonts.Add('#', new CharacterDescriptor('#', 77, 140, 0, 3 ));
		fonts.Add('$', new CharacterDescriptor('$', 68, 140, 0, 4 ));
		fonts.Add('%', new CharacterDescriptor('%', 107, 140, 0, 5 ));
		fonts.Add('&', new CharacterDescriptor('&', 84, 140, 0, 6 ));
		fonts.Add('\'', new CharacterDescriptor('\'', 20, 140, 0, 7 ));
		fonts.Add('(', new CharacterDescriptor('(', 38, 140, 0, 8 ));
		// ')' is index 9, the last column of row 0, so the next character '*' wraps to row 1,
		// column 0, as the ten-per-row rule requires.
		fonts.Add(')', new CharacterDescriptor(')', 39, 140, 0, 9 ));
		fonts.Add('*', new CharacterDescriptor('*', 49, 140, 1, 0 ));
		fonts.Add('+', new CharacterDescriptor('+', 69, 140, 1, 1 ));
		fonts.Add(',', new CharacterDescriptor(',', 21, 140, 1, 2 ));
		fonts.Add('-', new CharacterDescriptor('-', 43, 140, 1, 3 ));
		fonts.Add('.', new CharacterDescriptor('.', 20, 140, 1, 4 ));
		fonts.Add('/', new CharacterDescriptor('/', 43, 140, 1, 5 ));
		fonts.Add('0', new CharacterDescriptor('0', 67, 140, 1, 6 ));
		fonts.Add('1', new CharacterDescriptor('1', 42, 140, 1, 7 ));
		fonts.Add('2', new CharacterDescriptor('2', 68, 140, 1, 8 ));
		fonts.Add('3', new CharacterDescriptor('3', 68, 140, 1, 9 ));
		fonts.Add('4', new CharacterDescriptor('4', 71, 140, 2, 0 ));
		fonts.Add('5', new CharacterDescriptor('5', 68, 140, 2, 1 ));
		fonts.Add('6', new CharacterDescriptor('6', 68, 140, 2, 2 ));
		fonts.Add('7', new CharacterDescriptor('7', 67, 140, 2, 3 ));
		fonts.Add('8', new CharacterDescriptor('8', 67, 140, 2, 4 ));
		fonts.Add('9', new CharacterDescriptor('9', 67, 140, 2, 5 ));
		fonts.Add(':', new CharacterDescriptor(':', 20, 140, 2, 6 ));
		fonts.Add(';', new CharacterDescriptor(';', 20, 140, 2, 7 ));
		fonts.Add('<', new CharacterDescriptor('<', 68, 140, 2, 8 ));
		fonts.Add('=', new CharacterDescriptor('=', 68, 140, 2, 9 ));
		fonts.Add('>', new CharacterDescriptor('>', 69, 140, 3, 0 ));
		fonts.Add('?', new CharacterDescriptor('?', 66, 140, 3, 1 ));
		// At width 126, '@' is the widest glyph in this table; '|' at 18 is the narrowest.
		fonts.Add('@', new CharacterDescriptor('@', 126, 140, 3, 2 ));
		// Worked example: 'A' is code 65, so its index is 33. That gives row 33 / 10 = 3 and
		// column 33 % 10 = 3, and rowOffset 9 − 3 = 6.
		fonts.Add('A', new CharacterDescriptor('A', 93, 140, 3, 3 ));
		fonts.Add('B', new CharacterDescriptor('B', 78, 140, 3, 4 ));
		fonts.Add('C', new CharacterDescriptor('C', 89, 140, 3, 5 ));
		fonts.Add('D', new CharacterDescriptor('D', 84, 140, 3, 6 ));
		fonts.Add('E', new CharacterDescriptor('E', 76, 140, 3, 7 ));
		fonts.Add('F', new CharacterDescriptor('F', 69, 140, 3, 8 ));
		fonts.Add('G', new CharacterDescriptor('G', 93, 140, 3, 9 ));
		fonts.Add('H', new CharacterDescriptor('H', 80, 140, 4, 0 ));
		fonts.Add('I', new CharacterDescriptor('I', 20, 140, 4, 1 ));
		fonts.Add('J', new CharacterDescriptor('J', 58, 140, 4, 2 ));
		fonts.Add('K', new CharacterDescriptor('K', 84, 140, 4, 3 ));
		fonts.Add('L', new CharacterDescriptor('L', 66, 140, 4, 4 ));
		fonts.Add('M', new CharacterDescriptor('M', 96, 140, 4, 5 ));
		fonts.Add('N', new CharacterDescriptor('N', 81, 140, 4, 6 ));
		fonts.Add('O', new CharacterDescriptor('O', 96, 140, 4, 7 ));
		fonts.Add('P', new CharacterDescriptor('P', 78, 140, 4, 8 ));
		fonts.Add('Q', new CharacterDescriptor('Q', 98, 140, 4, 9 ));
		fonts.Add('R', new CharacterDescriptor('R', 88, 140, 5, 0 ));
		fonts.Add('S', new CharacterDescriptor('S', 80, 140, 5, 1 ));
		fonts.Add('T', new CharacterDescriptor('T', 81, 140, 5, 2 ));
		fonts.Add('U', new CharacterDescriptor('U', 80, 140, 5, 3 ));
		fonts.Add('V', new CharacterDescriptor('V', 92, 140, 5, 4 ));
		fonts.Add('W', new CharacterDescriptor('W', 125, 140, 5, 5 ));
		fonts.Add('X', new CharacterDescriptor('X', 91, 140, 5, 6 ));
		fonts.Add('Y', new CharacterDescriptor('Y', 92, 140, 5, 7 ));
		fonts.Add('Z', new CharacterDescriptor('Z', 82, 140, 5, 8 ));
		fonts.Add('[', new CharacterDescriptor('[', 33, 140, 5, 9 ));
		fonts.Add('\\', new CharacterDescriptor('\\', 44, 140, 6, 0 ));
		fonts.Add(']', new CharacterDescriptor(']', 33, 140, 6, 1 ));
		fonts.Add('^', new CharacterDescriptor('^', 61, 140, 6, 2 ));
		fonts.Add('_', new CharacterDescriptor('_', 82, 140, 6, 3 ));
		fonts.Add('`', new CharacterDescriptor('`', 31, 140, 6, 4 ));
		// Lowercase begins at 'a', code 97, index 65, which is row 6, column 5, right after the
		// backtick in the same row.
		fonts.Add('a', new CharacterDescriptor('a', 70, 140, 6, 5 ));
		fonts.Add('b', new CharacterDescriptor('b', 67, 140, 6, 6 ));
		fonts.Add('c', new CharacterDescriptor('c', 67, 140, 6, 7 ));
		fonts.Add('d', new CharacterDescriptor('d', 67, 140, 6, 8 ));
		fonts.Add('e', new CharacterDescriptor('e', 69, 140, 6, 9 ));
		fonts.Add('f', new CharacterDescriptor('f', 49, 140, 7, 0 ));
		fonts.Add('g', new CharacterDescriptor('g', 67, 140, 7, 1 ));
		fonts.Add('h', new CharacterDescriptor('h', 63, 140, 7, 2 ));
		fonts.Add('i', new CharacterDescriptor('i', 20, 140, 7, 3 ));
		fonts.Add('j', new CharacterDescriptor('j', 34, 140, 7, 4 ));
		fonts.Add('k', new CharacterDescriptor('k', 64, 140, 7, 5 ));
		fonts.Add('l', new CharacterDescriptor('l', 20, 140, 7, 6 ));
		fonts.Add('m', new CharacterDescriptor('m', 99, 140, 7, 7 ));
		fonts.Add('n', new CharacterDescriptor('n', 62, 140, 7, 8 ));
		fonts.Add('o', new CharacterDescriptor('o', 71, 140, 7, 9 ));
		fonts.Add('p', new CharacterDescriptor('p', 66, 140, 8, 0 ));
		fonts.Add('q', new CharacterDescriptor('q', 67, 140, 8, 1 ));
		fonts.Add('r', new CharacterDescriptor('r', 46, 140, 8, 2 ));
		fonts.Add('s', new CharacterDescriptor('s', 65, 140, 8, 3 ));
		fonts.Add('t', new CharacterDescriptor('t', 42, 140, 8, 4 ));
		fonts.Add('u', new CharacterDescriptor('u', 64, 140, 8, 5 ));
		fonts.Add('v', new CharacterDescriptor('v', 70, 140, 8, 6 ));
		fonts.Add('w', new CharacterDescriptor('w', 100, 140, 8, 7 ));
		fonts.Add('x', new CharacterDescriptor('x', 69, 140, 8, 8 ));
		fonts.Add('y', new CharacterDescriptor('y', 68, 140, 8, 9 ));
		fonts.Add('z', new CharacterDescriptor('z', 68, 140, 9, 0 ));
		fonts.Add('{', new CharacterDescriptor('{', 44, 140, 9, 1 ));
		fonts.Add('|', new CharacterDescriptor('|', 18, 140, 9, 2 ));
		fonts.Add('}', new CharacterDescriptor('}', 46, 140, 9, 3 ));
		// '~' is code 126, index 94: row 9, column 4, rowOffset 0. It is the last Add, so any
		// character above it or below space has no entry, and getDescriptor returns null for it.
		fonts.Add('~', new CharacterDescriptor('~', 73, 140, 9, 4 ));
		
		
		// This uses indexer assignment rather than Add, so setting a font twice would overwrite
		// instead of throw. All four kinds receive the same dictionary reference, not copies.
		database[FontType.green] = fonts;
		database[FontType.white] = fonts;
		database[FontType.black] = fonts;
		database[FontType.red] = fonts;
		
		// The variable is pointed at a new dictionary rather than cleared, so the first table,
		// already stored under four fonts, keeps its entries. The second table uses the same grid
		// cells but gives many glyphs different widths.
		fonts = new Dictionary<char, CharacterDescriptor>();
		fonts.Add(' ', new CharacterDescriptor(' ', 70, 140, 0, 0 ));
		fonts.Add('!', new CharacterDescriptor('!', 58, 140, 0, 1 ));
		fonts.Add('"', new CharacterDescriptor('"', 42, 140, 0, 2 ));
		fonts.Add('#', new CharacterDescriptor('#', 131, 140, 0, 3 ));
		fonts.Add('$', new CharacterDescriptor('$', 88, 140, 0, 4 ));
		fonts.Add('%', new CharacterDescriptor('%', 73, 140, 0, 5 ));
		fonts.Add('&', new CharacterDescriptor('&', 122, 140, 0, 6 ));
		fonts.Add('\'', new CharacterDescriptor('\'', 29, 140, 0, 7 ));
		fonts.Add('(', new CharacterDescriptor('(', 44, 140, 0, 8 ));
		fonts.Add(')', new CharacterDescriptor(')', 44, 140, 0, 9 ));
		fonts.Add('*', new CharacterDescriptor('*', 50, 140, 1, 0 ));
		fonts.Add('+', new CharacterDescriptor('+', 94, 140, 1, 1 ));
		fonts.Add(',', new CharacterDescriptor(',', 30, 140, 1, 2 ));
		fonts.Add('-', new CharacterDescriptor('-', 50, 140, 1, 3 ));
		fonts.Add('.', new CharacterDescriptor('.', 23, 140, 1, 4 ));
		fonts.Add('/', new CharacterDescriptor('/', 69, 140, 1, 5 ));
		fonts.Add('0', new CharacterDescriptor('0', 94, 140, 1, 6 ));
		fonts.Add('1', new CharacterDescriptor('1', 71, 140, 1, 7 ));
		fonts.Add('2', new CharacterDescriptor('2', 96, 140, 1, 8 ));
		fonts.Add('3', new CharacterDescriptor('3', 91, 140, 1, 9 ));
		fonts.Add('4', new CharacterDescriptor('4', 87, 140, 2, 0 ));
		fonts.Add('5', new CharacterDescriptor('5', 80, 140, 2, 1 ));
		fonts.Add('6', new CharacterDescriptor('6', 85, 140, 2, 2 ));
		fonts.Add('7', new CharacterDescriptor('7', 81, 140, 2, 3 ));
		fonts.Add('8', new CharacterDescriptor('8', 85, 140, 2, 4 ));
		fonts.Add('9', new CharacterDescriptor('9', 85, 140, 2, 5 ));
		fonts.Add(':', new CharacterDescriptor(':', 30, 140, 2, 6 ));
		fonts.Add(';', new CharacterDescriptor(';', 35, 140, 2, 7 ));
		fonts.Add('<', new CharacterDescriptor('<', 68, 140, 2, 8 ));
		fonts.Add('=', new CharacterDescriptor('=', 96, 140, 2, 9 ));
		fonts.Add('>', new CharacterDescriptor('>', 68, 140, 3, 0 ));
		fonts.Add('?', new CharacterDescriptor('?', 99, 140, 3, 1 ));
		fonts.Add('@', new CharacterDescriptor('@', 107, 140, 3, 2 ));
		fonts.Add('A', new CharacterDescriptor('A', 131, 140, 3, 3 ));
		fonts.Add('B', new CharacterDescriptor('B', 96, 140, 3, 4 ));
		fonts.Add('C', new CharacterDescriptor('C', 107, 140, 3, 5 ));
		fonts.Add('D', new CharacterDescriptor('D', 100, 140, 3, 6 ));
		fonts.Add('E', new CharacterDescriptor('E', 79, 140, 3, 7 ));
		fonts.Add('F', new CharacterDescriptor('F', 79, 140, 3, 8 ));
		fonts.Add('G', new CharacterDescriptor('G', 115, 140, 3, 9 ));
		fonts.Add('H', new CharacterDescriptor('H', 98, 140, 4, 0 ));
		fonts.Add('I', new CharacterDescriptor('I', 47, 140, 4, 1 ));
		fonts.Add('J', new CharacterDescriptor('J', 79, 140, 4, 2 ));
		fonts.Add('K', new CharacterDescriptor('K', 91, 140, 4, 3 ));
		fonts.Add('L', new CharacterDescriptor('L', 77, 140, 4, 4 ));
		fonts.Add('M', new CharacterDescriptor('M', 135, 140, 4, 5 ));
		fonts.Add('N', new CharacterDescriptor('N', 98, 140, 4, 6 ));
		fonts.Add('O', new CharacterDescriptor('O', 113, 140, 4, 7 ));
		fonts.Add('P', new CharacterDescriptor('P', 92, 140, 4, 8 ));
		fonts.Add('Q', new CharacterDescriptor('Q', 114, 140, 4, 9 ));
		fonts.Add('R', new CharacterDescriptor('R', 93, 140, 5, 0 ));
		fonts.Add('S', new CharacterDescriptor('S', 90, 140, 5, 1 ));
		fonts.Add('T', new CharacterDescriptor('T', 78, 140, 5, 2 ));
		fonts.Add('U', new CharacterDescriptor('U', 89, 140, 5, 3 ));
		fonts.Add('V', new CharacterDescriptor('V', 116, 140, 5, 4 ));
		// At width 146, 'W' is the widest glyph in this table and the only one wider than its
		// height of 140.
		fonts.Add('W', new CharacterDescriptor('W', 146, 140, 5, 5 ));
		fonts.Add('X', new CharacterDescriptor('X', 115, 140, 5, 6 ));
		fonts.Add('Y', new CharacterDescriptor('Y', 114, 140, 5, 7 ));
		fonts.Add('Z', new CharacterDescriptor('Z', 115, 140, 5, 8 ));
		fonts.Add('[', new CharacterDescriptor('[', 33, 140, 5, 9 ));
		fonts.Add('\\', new CharacterDescriptor('\\', 43, 140, 6, 0 ));
		fonts.Add(']', new CharacterDescriptor(']', 35, 140, 6, 1 ));
		fonts.Add('^', new CharacterDescriptor('^', 60, 140, 6, 2 ));
		fonts.Add('_', new CharacterDescriptor('_', 83, 140, 6, 3 ));
		fonts.Add('`', new CharacterDescriptor('`', 30, 140, 6, 4 ));
		fonts.Add('a', new CharacterDescriptor('a', 91, 140, 6, 5 ));
		fonts.Add('b', new CharacterDescriptor('b', 89, 140, 6, 6 ));
		fonts.Add('c', new CharacterDescriptor('c', 78, 140, 6, 7 ));
		fonts.Add('d', new CharacterDescriptor('d', 87, 140, 6, 8 ));
		fonts.Add('e', new CharacterDescriptor('e', 83, 140, 6, 9 ));
		fonts.Add('f', new CharacterDescriptor('f', 59, 140, 7, 0 ));
		fonts.Add('g', new CharacterDescriptor('g', 83, 140, 7, 1 ));
		fonts.Add('h', new CharacterDescriptor('h', 75, 140, 7, 2 ));
		fonts.Add('i', new CharacterDescriptor('i', 39, 140, 7, 3 ));
		fonts.Add('j', new CharacterDescriptor('j', 52, 140, 7, 4 ));
		fonts.Add('k', new CharacterDescriptor('k', 77, 140, 7, 5 ));
		fonts.Add('l', new CharacterDescriptor('l', 37, 140, 7, 6 ));
		fonts.Add('m', new CharacterDescriptor('m', 115, 140, 7, 7 ));
		fonts.Add('n', new CharacterDescriptor('n', 75, 140, 7, 8 ));
		fonts.Add('o', new CharacterDescriptor('o', 89, 140, 7, 9 ));
		// 'p' is the only entry in either table whose height is not 140; it uses 150.
		fonts.Add('p', new CharacterDescriptor('p', 87, 150, 8, 0 ));
		fonts.Add('q', new CharacterDescriptor('q', 87, 140, 8, 1 ));
		fonts.Add('r', new CharacterDescriptor('r', 61, 140, 8, 2 ));
		fonts.Add('s', new CharacterDescriptor('s', 67, 140, 8, 3 ));
		fonts.Add('t', new CharacterDescriptor('t', 54, 140, 8, 4 ));
		fonts.Add('u', new CharacterDescriptor('u', 77, 140, 8, 5 ));
		fonts.Add('v', new CharacterDescriptor('v', 80, 140, 8, 6 ));
		fonts.Add('w', new CharacterDescriptor('w', 115, 140, 8, 7 ));
		fonts.Add('x', new CharacterDescriptor('x', 83, 140, 8, 8 ));
		fonts.Add('y', new CharacterDescriptor('y', 79, 140, 8, 9 ));
		fonts.Add('z', new CharacterDescriptor('z', 70, 140, 9, 0 ));
		fonts.Add('{', new CharacterDescriptor('{', 46, 140, 9, 1 ));
		fonts.Add('|', new CharacterDescriptor('|', 19, 140, 9, 2 ));
		fonts.Add('}', new CharacterDescriptor('}', 46, 140, 9, 3 ));
		fonts.Add('~', new CharacterDescriptor('~', 75, 140, 9, 4 ));
		
		// green2 and white2 share this second dictionary, so together with the four assignments
		// above, all six FontType values now have a table.
		database[FontType.green2] = fonts;
		database[FontType.white2] = fonts;
		
	}
	
	/// <summary>
	/// Returns the shared descriptor object for c in the given font, or null when c has no entry,
	/// for example a newline, a tab or any non-ASCII character, so callers must handle null. A
	/// FontType value outside the six declared ones, possible only through an int cast, would make
	/// database[font] throw KeyNotFoundException.
	/// </summary>
	public static CharacterDescriptor getDescriptor(char c, FontType font)
	{
		// ContainsKey is checked first so that an unknown character yields null instead of the
		// KeyNotFoundException the indexer would throw.
		if (database[font].ContainsKey(c))
		{
			// The same instance goes to every caller, so a caller that edits its fields changes
			// the metrics for all fonts sharing this table.
			return database[font][c];
		}
		else
		{
			return null;
		}
	}
	

}
