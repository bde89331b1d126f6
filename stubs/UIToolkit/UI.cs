// UI toolkit replacement: the sprite UI toolkit the menus are written for is not in the project,
// so this small working replacement gives the members GUIs calls: sprites, buttons and texts placed
// on the screen, animated over game time, and touched. Missing art: every image is a blank
// placeholder of one fixed size, and text has a fixed glyph size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The UI root's component: it runs the animations and hands touches to the buttons.</summary>
public class UI : MonoBehaviour
{
    public static UI instance;
    public int maxWidthOrHeightForSD = 1280;
    public int maxWidthOrHeightForHD = 2560;
    internal List<UIAnimation> animations = new List<UIAnimation>();
    UIButton pressed;

    /// <summary>The screen is larger than maxWidthOrHeightForSD.</summary>
    public static bool isHD => Math.Max(Screen.width, Screen.height) > instance.maxWidthOrHeightForSD;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        foreach (UIAnimation a in animations.ToList())
            if (a.Tick(Time.deltaTime)) animations.Remove(a);
    }

    /// <summary>The objects that are not hidden, front (lowest depth, then latest made) to back.</summary>
    public List<UIObject> visible() =>
        gameObject.components.OfType<UIToolkit>().SelectMany(s => s.sprites).Where(o => !o.hidden)
            .OrderBy(o => o.depth).ThenByDescending(o => o.serial).ToList();

    /// <summary>A touch pressed at a screen point (pixels, origin top left): the front-most enabled button under it gets onTouchDown.</summary>
    public void touchDown(float x, float y)
    {
        pressed = visible().OfType<UIButton>().FirstOrDefault(b => !b.disabled && b.contains(x, y, 0));
        pressed?.touchDown();
    }

    /// <summary>The touch released: the button it pressed gets onTouchUpInside while still under it.</summary>
    public void touchUp(float x, float y)
    {
        UIButton b = pressed;
        pressed = null;
        if (b != null && !b.hidden && !b.disabled && b.contains(x, y, b.highlightedTouchOffsets.top)) b.touchUp();
    }
}

/// <summary>A sprite sheet on the UI root, holding the sprites made from it.</summary>
public class UIToolkit : MonoBehaviour
{
    internal List<UIObject> sprites = new List<UIObject>();

    public UISprite addSprite(string name, int x, int y, int depth) => new UISprite(this, name, x, y, depth);
}

public struct UIEdgeOffsets
{
    public int top, left, bottom, right;
    public UIEdgeOffsets(int all) { top = left = bottom = right = all; }
}

public enum UITextAlignMode { Left, Center, Right }
public enum UITextVerticalAlignMode { Top, Middle, Bottom }

public class UIObject
{
    public const float PlaceholderWidth = 160, PlaceholderHeight = 32;
    static int made;
    internal int serial = made++, depth;
    internal UIToolkit sheet;
    internal bool centered;
    protected float baseWidth = PlaceholderWidth, baseHeight = PlaceholderHeight;

    public bool hidden;
    /// <summary>Relative to the parent when there is one; y is up, so a larger y is higher on the screen.</summary>
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 eulerAngles;
    public Color color = Color.white;
    public UIObject parentUIObject;

    protected UIObject(UIToolkit sheet, int x, int y, int depth)
    {
        this.sheet = sheet;
        this.depth = depth;
        position = new Vector3(x, -y, 0);
        sheet.sprites.Add(this);
    }

    public float width => baseWidth * Math.Abs(localScale.x);
    public float height => baseHeight * Math.Abs(localScale.y);
    public void setSize(float width, float height) { baseWidth = width; baseHeight = height; }
    public void centerize() => centered = true;
    public void destroy() => sheet.sprites.Remove(this);

    /// <summary>What the object shows: an image name or a quoted text.</summary>
    public virtual string shows => "";

    Vector3 world => parentUIObject == null ? position : parentUIObject.world + position;

    /// <summary>Where it stands on the screen, in pixels from the top left.</summary>
    public Rect rect
    {
        get
        {
            Vector3 w = world;
            return new Rect(w.x - (centered ? width / 2 : 0), -w.y - (centered ? height / 2 : 0), width, height);
        }
    }

    public bool contains(float x, float y, float margin)
    {
        Rect r = rect;
        return x >= r.x - margin && x <= r.x + r.width + margin && y >= r.y - margin && y <= r.y + r.height + margin;
    }

    /// <summary>Places the object inside its parent (or the screen) by pixels: side -1 measures from
    /// the left or top edge, 1 from the right or bottom edge, 0 centres it.</summary>
    void place(float fromX, int sideX, float fromY, int sideY)
    {
        Rect p = parentUIObject == null ? new Rect(0, 0, Screen.width, Screen.height) : parentUIObject.rect;
        float left = sideX < 0 ? p.x + fromX : sideX > 0 ? p.x + p.width - fromX - width : p.x + (p.width - width) / 2;
        float top = sideY < 0 ? p.y + fromY : sideY > 0 ? p.y + p.height - fromY - height : p.y + (p.height - height) / 2;
        Vector3 w = new Vector3(left + (centered ? width / 2 : 0), -(top + (centered ? height / 2 : 0)), position.z);
        position = parentUIObject == null ? w : w - parentUIObject.world;
    }

    float parentWidth => parentUIObject == null ? Screen.width : parentUIObject.width;
    float parentHeight => parentUIObject == null ? Screen.height : parentUIObject.height;

    public void positionFromTop(float top) => place(0, 0, top * parentHeight, -1);
    public void positionFromBottom(float bottom) => place(0, 0, bottom * parentHeight, 1);
    public void positionFromLeft(float left) => place(left * parentWidth, -1, 0, 0);
    public void positionCenter() => place(0, 0, 0, 0);
    public void positionFromTopLeft(float top, float left) => place(left * parentWidth, -1, top * parentHeight, -1);
    public void positionFromTopRight(float top, float right) => place(right * parentWidth, 1, top * parentHeight, -1);
    public void positionFromBottomLeft(float bottom, float left) => place(left * parentWidth, -1, bottom * parentHeight, 1);
    public void positionFromBottomRight(float bottom, float right) => place(right * parentWidth, 1, bottom * parentHeight, 1);
    public void pixelsFromTopRight(int top, int right) => place(right, 1, top, -1);

    UIAnimation animate(float duration, Func<float, float> ease, Action<float> apply)
    {
        UIAnimation a = new UIAnimation(duration, ease, apply);
        UI.instance.animations.Add(a);
        return a;
    }

    public UIAnimation alphaTo(float duration, float target, Func<float, float> ease)
    {
        float from = color.a;
        return animate(duration, ease, t => color.a = from + (target - from) * t);
    }

    public UIAnimation colorTo(float duration, Color target, Func<float, float> ease)
    {
        Color from = color;
        return animate(duration, ease, t => color = Color.Lerp(from, target, t));
    }

    public UIAnimation positionTo(float duration, Vector3 target, Func<float, float> ease)
    {
        Vector3 from = position;
        return animate(duration, ease, t => position = Vector3.Lerp(from, target, t));
    }

    public UIAnimation positionFrom(float duration, Vector3 start, Func<float, float> ease)
    {
        Vector3 target = position;
        position = start;
        return positionTo(duration, target, ease);
    }

    public UIAnimation eulerAnglesTo(float duration, Vector3 target, Func<float, float> ease)
    {
        Vector3 from = eulerAngles;
        return animate(duration, ease, t => eulerAngles = Vector3.Lerp(from, target, t));
    }
}

public class UISprite : UIObject
{
    public string image;
    public UISprite(UIToolkit sheet, string image, int x, int y, int depth) : base(sheet, x, y, depth) { this.image = image; }
    public override string shows => image;
}

/// <summary>A value moved over game time along an easing curve; it stands still while timeScale is 0.</summary>
public class UIAnimation
{
    float duration, elapsed;
    Func<float, float> ease;
    Action<float> apply;
    bool reversing, done;
    public bool autoreverse;
    public Action onComplete;

    internal UIAnimation(float duration, Func<float, float> ease, Action<float> apply)
    {
        this.duration = duration;
        this.ease = ease;
        this.apply = apply;
    }

    /// <summary>Moves on by dt; true once the animation (and its way back, with autoreverse) is over.</summary>
    internal bool Tick(float dt)
    {
        elapsed += dt;
        float t = Mathf.Clamp01(elapsed / duration);
        apply(ease(reversing ? 1 - t : t));
        if (t < 1) return false;
        if (autoreverse && !reversing)
        {
            reversing = true;
            elapsed = 0;
            return false;
        }
        done = true;
        onComplete?.Invoke();
        return true;
    }

    /// <summary>Yielded in a coroutine, waits for the end of the animation.</summary>
    public IEnumerator chain()
    {
        while (!done) yield return null;
    }
}

public static class Easing
{
    static float Out(Func<float, float> easeIn, float t) => 1 - easeIn(1 - t);
    static float InOut(Func<float, float> easeIn, float t) => t < 0.5f ? easeIn(2 * t) / 2 : 1 - easeIn(2 - 2 * t) / 2;

    public static class Linear
    {
        public static float easeIn(float t) => t;
        public static float easeOut(float t) => t;
        public static float easeInOut(float t) => t;
    }

    public static class Quartic
    {
        public static float easeIn(float t) => t * t * t * t;
        public static float easeOut(float t) => Out(easeIn, t);
        public static float easeInOut(float t) => InOut(easeIn, t);
    }

    public static class Quintic
    {
        public static float easeIn(float t) => t * t * t * t * t;
        public static float easeOut(float t) => Out(easeIn, t);
        public static float easeInOut(float t) => InOut(easeIn, t);
    }

    public static class Sinusoidal
    {
        public static float easeIn(float t) => 1 - (float)Math.Cos(t * Math.PI / 2);
        public static float easeOut(float t) => Out(easeIn, t);
        public static float easeInOut(float t) => InOut(easeIn, t);
    }

    public static class Bounce
    {
        public static float easeOut(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
            if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
            return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
        }
        public static float easeIn(float t) => Out(easeOut, t);
        public static float easeInOut(float t) => InOut(easeIn, t);
    }
}
