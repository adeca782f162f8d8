/*
 * Stand-ins for Android, iOS and Xamarin.Forms' Android and iOS platform renderers, which these machines
 * can't have: only the members the two renderers call and what a caller needs to play the host's part.
 * Views paint their background colour; bitmaps, canvases and PNG encoding are SkiaSharp's.
 */
using System;
using System.IO;
using SkiaSharp;
using Xamarin.Forms;

namespace Android.Content
{
    public class Context { public Resources Resources { get; } = new(); }
    public class Resources { public DisplayMetrics DisplayMetrics { get; } = new(); }
    public class DisplayMetrics { public float Density { get; set; } = 1; }
}

namespace Android.Graphics
{
    public class Bitmap(int width, int height) : SKBitmap(width, height)
    {
        public enum Config { Argb8888 }
        public enum CompressFormat { Png }
        public static Bitmap CreateBitmap(int width, int height, Config config) => new(width, height);
        public bool Compress(CompressFormat format, int quality, Stream stream) => Encode(stream, SKEncodedImageFormat.Png, quality);
    }
    public class Canvas(Bitmap bitmap) : SKCanvas(bitmap);
}

namespace Android.Views
{
    public class View
    {
        public int Width { get; private set; }
        public int Height { get; private set; }
        public SKColor BackgroundColor { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        /// <summary>
        /// Only records the size; Android's Layout also positions the view and calls onLayout.
        /// </summary>
        public void Layout(int l, int t, int r, int b) => (Width, Height) = (r - l, b - t);
        /// <summary>
        /// Empty, where Android schedules a layout pass and a redraw.
        /// </summary>
        public void RequestLayout() { }
        public void Invalidate() { }
        /// <summary>
        /// Only fills with the background colour; Android's Draw also paints content and children.
        /// </summary>
        public void Draw(Android.Graphics.Canvas canvas) => canvas.Clear(BackgroundColor);
    }
    public class ViewGroup { public record LayoutParams(int Width, int Height); }
}

namespace UIKit
{
    public class UIView
    {
        public SKRect Bounds { get; set; }
        public SKColor BackgroundColor { get; set; }
        /// <summary>
        /// Gives a new layer on each get, unlike UIKit, where a view keeps one layer.
        /// </summary>
        public CALayer Layer => new(this);
    }
    /// <summary>
    /// Only clears to the background colour, where UIKit draws the whole layer tree.
    /// </summary>
    public class CALayer(UIView view) { public void RenderInContext(SKCanvas context) => context.Clear(view.BackgroundColor); }
    public record UIGraphicsImageRendererContext(SKCanvas CGContext);
    public class UIGraphicsImageRenderer(SKSize size)
    {
        public UIImage CreateImage(Action<UIGraphicsImageRendererContext> actions)
        {
            var bitmap = new SKBitmap((int)size.Width, (int)size.Height);
            using (var canvas = new SKCanvas(bitmap)) actions(new(canvas));
            return new(bitmap);
        }
    }
    public class UIImage(SKBitmap bitmap) { public SKData AsPNG() => bitmap.Encode(SKEncodedImageFormat.Png, 100); }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Android.Content.Context Context { get; private set; }
        public static void Init(Android.Content.Context context) => Context = context;
        internal static SKColor ToSKColor(this Color color) => color.IsDefault ? SKColors.Transparent : SKColor.Parse(color.ToHex());
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public record VisualElementRenderer(global::Android.Views.View View);
    public static class Platform
    {
        public static VisualElementRenderer CreateRendererWithContext(VisualElement element, global::Android.Content.Context context) =>
            new(new() { BackgroundColor = element.BackgroundColor.ToSKColor() });
    }
}

namespace Xamarin.Forms.Platform.iOS
{
    public record VisualElementRenderer(UIKit.UIView NativeView);
    public static class Platform
    {
        static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(VisualElementRenderer), typeof(Platform), null);
        public static VisualElementRenderer GetRenderer(VisualElement element) => (VisualElementRenderer)element.GetValue(RendererProperty);
        public static void SetRenderer(VisualElement element, VisualElementRenderer renderer) => element.SetValue(RendererProperty, renderer);
        public static VisualElementRenderer CreateRenderer(VisualElement element) => new(new()
        {
            Bounds = new(0, 0, (float)Math.Max(0, element.Width), (float)Math.Max(0, element.Height)),
            BackgroundColor = element.BackgroundColor.ToSKColor()
        });
    }
}
