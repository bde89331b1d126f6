// UI toolkit replacement: buttons and texts (see UI.cs).
using System;
using System.Linq;
using UnityEngine;

public class UIButton : UISprite
{
    public bool disabled;
    public UIEdgeOffsets highlightedTouchOffsets;
    public event Action<UIButton> onTouchDown, onTouchUpInside;

    protected UIButton(UIToolkit sheet, string image, int x, int y, int depth) : base(sheet, image, x, y, depth) { }

    /// <summary>
    /// The highlighted image is ignored, so a touched button keeps its normal image, unlike the
    /// toolkit, which shows the highlighted one while it is pressed.
    /// </summary>
    public static UIButton create(UIToolkit sheet, string image, string highlighted, int x, int y, int depth = 1) =>
        new UIButton(sheet, image, x, y, depth);

    internal void touchDown() => onTouchDown?.Invoke(this);
    internal virtual void touchUp() => onTouchUpInside?.Invoke(this);
}

/// <summary>Shows the image of its state.</summary>
public class UIStateButton : UIButton
{
    string[] images;
    int current;

    UIStateButton(UIToolkit sheet, string[] images, int x, int y, int depth) : base(sheet, images[0], x, y, depth) { this.images = images; }

    public static new UIStateButton create(UIToolkit sheet, string image, string highlighted, int x, int y, int depth) =>
        new UIStateButton(sheet, new[] { image }, x, y, depth);

    public static UIStateButton create(UIToolkit sheet, string[] images, string[] highlighted, int x, int y, int depth) =>
        new UIStateButton(sheet, images, x, y, depth);

    /// <summary>The index of the image shown; an index past the images throws.</summary>
    public int state
    {
        get { return current; }
        set
        {
            image = images[value];
            current = value;
        }
    }
}

/// <summary>A tap flips selected (which shows the selected image) and raises onToggle.</summary>
public class UIToggleButton : UIButton
{
    string normalImage, selectedImage;
    bool isSelected;
    public event Action<UIToggleButton, bool> onToggle;

    UIToggleButton(UIToolkit sheet, string image, string selectedImage, int x, int y, int depth) : base(sheet, image, x, y, depth)
    {
        normalImage = image;
        this.selectedImage = selectedImage;
    }

    public static UIToggleButton create(UIToolkit sheet, string image, string selectedImage, string highlighted, int x, int y, int depth) =>
        new UIToggleButton(sheet, image, selectedImage, x, y, depth);

    public bool selected
    {
        get { return isSelected; }
        set
        {
            isSelected = value;
            image = value ? selectedImage : normalImage;
        }
    }

    internal override void touchUp()
    {
        selected = !selected;
        onToggle?.Invoke(this, selected);
        base.touchUp();
    }
}

public class UIText
{
    UIToolkit sheet;

    /// <summary>
    /// The font and texture are ignored, so text has no real glyph metrics.
    /// </summary>
    public UIText(UIToolkit sheet, string font, string texture) { this.sheet = sheet; }

    /// <summary>
    /// The two alignment modes are ignored, and the text is placed from x, y as given.
    /// </summary>
    public UITextInstance addTextInstance(string text, float x, float y, float scale, int depth, Color color,
        UITextAlignMode align, UITextVerticalAlignMode verticalAlign) =>
        new UITextInstance(sheet, text, (int)x, (int)y, scale, depth) { color = color };
}

/// <summary>A text; its size comes from a fixed glyph size, as the font is missing art.</summary>
public class UITextInstance : UIObject
{
    public const float GlyphWidth = 16, GlyphHeight = 24;
    string value;
    float scale;

    internal UITextInstance(UIToolkit sheet, string text, int x, int y, float scale, int depth) : base(sheet, x, y, depth)
    {
        this.scale = scale;
        this.text = text;
    }

    public string text
    {
        get { return value; }
        set
        {
            this.value = value;
            resize();
        }
    }

    public float textScale
    {
        get { return scale; }
        set
        {
            scale = value;
            resize();
        }
    }

    void resize()
    {
        string[] lines = value.Split('\n');
        setSize(lines.Max(l => l.Length) * GlyphWidth * scale, lines.Length * GlyphHeight * scale);
    }

    public override string shows => "\"" + value.Replace("\n", "\\n") + "\"";
}
