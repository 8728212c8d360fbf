/*
 * Renders text from glyphs cut out of a single texture. BitmapFont maps each char to a texture
 * rect. BitmapText.setText copies each glyph, sizes it to screen height times drawSize while
 * keeping the rect's aspect, and lays the glyphs left to right. adjustGlobalPosition then shifts
 * them all by the draw position and the alignment, and GUIDraw paints them during repaint events.
 */
using UnityEngine;
using System.Collections.Generic;

public class BitmapChar {
	public Rect extRect, localDrawRect, globalDrawRect;
	
	public BitmapChar(Rect extRect, Rect drawRect) {
		this.extRect = extRect;
		this.localDrawRect = drawRect;
	}
	
	/// <summary>
	/// Only width and height are copied here, and x and y are set only by setGlobalOffset, so both
	/// must run before drawing.
	/// </summary>
	public void setLocalDrawRect(Rect drawRect) {
		localDrawRect = drawRect;
		globalDrawRect.width = localDrawRect.width;
		globalDrawRect.height = localDrawRect.height;
	}
	
	public void setGlobalOffset(float x, float y) {
		globalDrawRect.x = localDrawRect.x + x;
		globalDrawRect.y = localDrawRect.y + y;
	}
	
	/// <summary>
	/// Each placed glyph gets its own draw rects, leaving the font's entry unchanged.
	/// </summary>
	public BitmapChar makeCopy() {
		return new BitmapChar(new Rect(extRect), new Rect(0f, 0f, 0f, 0f));
	}
}

public class BitmapFont {
	
	private Dictionary<char, BitmapChar> charMap = new Dictionary<char, BitmapChar>();
	public Texture2D texture;
	
	public BitmapFont() {}
	
	public void setTexture(Texture2D tex) {
		texture = tex;
	}
	
	public void addCharacter(char c, Rect extraction) {
		// Flips y from a top-down rect to bottom-origin texture coordinates, e.g. y 0.1 with
		// height 0.2 becomes 0.7.
		extraction.y = 1 - extraction.y - extraction.height;
		// Dictionary.Add throws on a duplicate char, and getChar throws for an unmapped one.
		charMap.Add(c, new BitmapChar(extraction, new Rect(0f, 0f, 0f, 0f)));
	}
	
	public BitmapChar getChar(char c) {
		return charMap[c];
	}
}

public class BitmapText {
	private BitmapFont bitmapFont;
	public enum Align { left, center, right }
	public enum VAlign { above, center, below }
	
	private float drawSize = .1f;
	
	private BitmapChar[] bitmapString;
	private Align align;
	
	private float xOffset, yOffset;
	
	private float stringWidth;
	
	public BitmapText(BitmapFont bf, Align align) {
		bitmapFont = bf;
		this.align = align;
		setText(string.Empty);
	}
	
	/// <summary>
	/// Takes effect only at the next setText.
	/// </summary>
	public void setDrawSize(float s) {
		drawSize = s;
	}
	
	public void setDrawPosition(float x, float y) {
		// x and y are fractions of a 1024x768 layout.
		xOffset = x * 1024f;
		yOffset = y * 768f;
		adjustGlobalPosition();
	}
	
	public void setText(string text) {
		bitmapString = new BitmapChar[text.Length];
		stringWidth = 0f;
		float xpos = 0f;
		for (int i = 0; i < text.Length; i++) {
			BitmapChar bitmapChar = bitmapFont.getChar(text[i]).makeCopy();
			float w = Screen.height * drawSize * (bitmapChar.extRect.width / bitmapChar.extRect.height);
			bitmapChar.setLocalDrawRect(new Rect(xpos, 0f, w, Screen.height * drawSize));
			bitmapString[i] = bitmapChar;
			xpos += w;
			stringWidth += w;
		}
		adjustGlobalPosition();
	}
	
	/// <summary>
	/// Right alignment ends the text at xOffset and center straddles it, e.g. a width of 200
	/// centered at 512 starts at 412.
	/// </summary>
	private void adjustGlobalPosition() {
		if (align == Align.right) {
			for (int i = 0; i < bitmapString.Length; i++) {
				bitmapString[i].setGlobalOffset(xOffset - stringWidth, yOffset);
			}
		} else if (align == Align.center) {
			for (int i = 0; i < bitmapString.Length; i++) {
				bitmapString[i].setGlobalOffset(xOffset - (stringWidth / 2f), yOffset);
			}
		} else {
			for (int i = 0; i < bitmapString.Length; i++) {
				bitmapString[i].setGlobalOffset(xOffset, yOffset);
			}
		}
	}
	
	public static Color neutralColor = new Color(.5f, .5f, .5f, .5f);
	
	public void GUIDraw() {
		// Graphics.DrawTexture is used only during Repaint events.
		if (Event.current.type.Equals(EventType.Repaint)) {
			foreach(BitmapChar b in bitmapString) {
				Graphics.DrawTexture(b.globalDrawRect, bitmapFont.texture, b.extRect, 0, 0, 0, 0, neutralColor);
			}
		}
	}
	
	public void GUIDrawAt(float x, float y) {
		if (Event.current.type.Equals(EventType.Repaint)) {
			setDrawPosition(x, y);
			GUIDraw();
		}
	}
}
