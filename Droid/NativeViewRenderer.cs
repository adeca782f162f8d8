/*
 * Renders a Xamarin.Forms element to PNG bytes on Android. It creates a native renderer for the
 * element, lays it out at the element's size scaled by screen density, draws it onto an ARGB
 * bitmap and compresses that bitmap. Render calls the other two methods in order, because drawing
 * relies on the width and height set by the layout.
 */
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Xamarin.Forms;
using XamarinForms.VisualDebug.Core;
using AndroidPlatform = Xamarin.Forms.Platform.Android.Platform;
using View = Android.Views.View;

namespace XamarinForms.VisualDebug.Droid
{
    public class NativeViewRenderer : INativeViewRenderer
    {
        public NativeViewRenderer()
        {
        }

        public byte[] Render(VisualElement view)
        {
            View nativeView = ConvertToNative(view);

            // A non-positive size on either side yields an empty array, because CreateBitmap
            // rejects zero dimensions.
            if (view.Width <= 0 || view.Height <= 0)
            { return new byte[0]; }

            if (nativeView.Width <= 0 || nativeView.Height <= 0)
            { return new byte[0]; }

            using (Bitmap image = this.BitmapFromView(nativeView))
            using (MemoryStream stream = new MemoryStream())
            {
                // PNG is lossless, so the quality argument 0 has no effect.
                image.Compress(Bitmap.CompressFormat.Png, 0, stream);
                return stream.ToArray();
            }
        }

        public Bitmap BitmapFromView(View nativeView)
        {
            Bitmap image = Bitmap.CreateBitmap(nativeView.Width, nativeView.Height, Bitmap.Config.Argb8888);
            Canvas canvas = new Canvas(image);
            nativeView.Draw(canvas);
            nativeView.Invalidate();
            return image;
        }

        View ConvertToNative(VisualElement view)
        {
            Context context = Forms.Context;

            var renderer = AndroidPlatform.CreateRendererWithContext(view, context);

            var nativeView = renderer.View;

            nativeView.RequestLayout();

            // Forms sizes are in density-independent units: a width of 100 at density 2.0 becomes
            // 200 pixels, and the int cast truncates any fraction.
            var deviceDensity = context.Resources.DisplayMetrics.Density;
            var scaledWidth = view.Width * deviceDensity;

            var scaledHeight = view.Height * deviceDensity;

            nativeView.LayoutParameters = new ViewGroup.LayoutParams((int)scaledWidth, (int)scaledHeight);

            // Laying out at the origin sets the native Width and Height that Render checks.
            nativeView.Layout(0, 0, (int)scaledWidth, (int)scaledHeight);

            return nativeView;
        }

    }

}
