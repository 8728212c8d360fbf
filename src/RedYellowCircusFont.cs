/*
 * Records where each digit sits in a two-row sprite sheet, handing one rectangle per digit to the
 * BitmapFont base.
 */
using UnityEngine;

public class RedYellowCircusFont : BitmapFont
{
	/*
	 * Fonts are packaged in a texture, like below:
	 * 
	 * 01234
	 * 56789
	 *	
	 * Positions will be relative to top-left of sprite sheet.
	 */
	
	public RedYellowCircusFont(Texture2D texture) {
		this.texture = texture;
		// Each Rect holds x, y, width and height as fractions of the texture; y is row times
		// 0.2578125, so row 1 starts at 0.2578125, and with glyphs 0.2421875 tall that leaves
		// 0.015625 between rows.
		addCharacter ('0', new Rect(0f, 0 * 0.2578125f, 0.2421875f    , 0.2421875f));
		addCharacter ('1', new Rect(0.2421875f, 0 * 0.2578125f, 0.16406250f    , 0.2421875f));
		addCharacter ('2', new Rect(0.3984375f, 0 * 0.2578125f, 0.203125f	, 0.2421875f));
		addCharacter ('3', new Rect(0.6015625f, 0 * 0.2578125f, 0.1953125f	, 0.2421875f));
		addCharacter ('4', new Rect(0.796875f, 0 * 0.2578125f, 0.203125f	, 0.2421875f));
		addCharacter ('5', new Rect(0f, 1 * 0.2578125f, 0.19140625f   , 0.2421875f));
		addCharacter ('6', new Rect(0.1953125f, 1 * 0.2578125f, 0.1953125f	, 0.2421875f));
		addCharacter ('7', new Rect(0.3984375f, 1 * 0.2578125f, 0.1953125f	, 0.2421875f));
		addCharacter ('8', new Rect(0.61328125f, 1 * 0.2578125f, 0.18359375f   , 0.2421875f));
		addCharacter ('9', new Rect(0.8125f, 1 * 0.2578125f, 0.1796875f	, 0.2421875f));
	}
}
