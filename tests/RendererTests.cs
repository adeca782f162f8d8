/*
 * Checks that each platform renderer returns empty bytes when a view is not laid out or has no
 * native renderer, and otherwise a PNG of its colour. Android scales by the density given to
 * Forms.Init, so 2 turns a 30 by 20 box into 60 by 40 pixels, while the iOS test expects 30 by 20.
 */
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using XamarinForms.VisualDebug.iOS;
using IosPlatform = Xamarin.Forms.Platform.iOS.Platform;

public class RendererTests
{
    /// <summary>
    /// Without laidOut the box keeps the Xamarin.Forms default width and height of -1, which the
    /// tests expect to render as empty bytes.
    /// </summary>
    static BoxView Box(bool laidOut)
    {
        var box = new BoxView { BackgroundColor = Color.Red };
        if (laidOut) box.Layout(new Rectangle(0, 0, 30, 20));
        return box;
    }

    static void AssertRedPng(byte[] png, int width, int height)
    {
        using var bitmap = SKBitmap.Decode(png);
        Assert.Equal((width, height), (bitmap.Width, bitmap.Height));
        // Samples the bottom-right pixel, so a wrong size or an unpainted corner fails.
        Assert.Equal(SKColors.Red, bitmap.GetPixel(width - 1, height - 1));
    }

    [Fact]
    public void AndroidRendersAtTheDensityAndNothingBeforeLayout()
    {
        var context = new Android.Content.Context();
        context.Resources.DisplayMetrics.Density = 2;
        Forms.Init(context);
        var renderer = new XamarinForms.VisualDebug.Droid.NativeViewRenderer();
        Assert.Empty(renderer.Render(Box(false)));
        AssertRedPng(renderer.Render(Box(true)), 60, 40);
    }

    [Fact]
    public void IosRendersTheRenderersViewOnceThereIsOneLaidOut()
    {
        var renderer = new NativeViewRenderer();
        var box = Box(true);
        // No native renderer is attached yet, so empty bytes are expected even though the box is
        // laid out.
        Assert.Empty(renderer.Render(box));
        IosPlatform.SetRenderer(box, IosPlatform.CreateRenderer(box));
        AssertRedPng(renderer.Render(box), 30, 20);
        box = Box(false);
        IosPlatform.SetRenderer(box, IosPlatform.CreateRenderer(box));
        Assert.Empty(renderer.Render(box));
    }

    [Fact]
    public void InitSetsIsInitialisedAndASecondCallKeepsIt()
    {
        VisualDebug.Init();
        Assert.True(VisualDebug.IsInitialised);
        VisualDebug.Init();
        Assert.True(VisualDebug.IsInitialised);
    }
}
