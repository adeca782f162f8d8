/*
 * Turns a Xamarin.Forms element into PNG bytes. It fetches the element's platform renderer, takes
 * that renderer's native UIView and draws the view's layer into a bitmap the size of the view's
 * bounds. A missing view, image or PNG encoding gives an empty array.
 */
using UIKit;
using Xamarin.Forms.Platform.iOS;

namespace XamarinForms.VisualDebug.iOS
{
    public class NativeViewRenderer : Core.INativeViewRenderer
    {
        public NativeViewRenderer()
        {
        }

        public byte[] Render(Xamarin.Forms.VisualElement formsView)
        {
            var view = ConvertToNative(formsView);

            if (view == null)
                return new byte[0];

            // The bitmap takes the view's bounds size, so a view that has not been laid out yet
            // gives a zero-size image.
            var image = new UIGraphicsImageRenderer(view.Bounds.Size).CreateImage((rendererContext) =>
            {
                view.Layer.RenderInContext(rendererContext.CGContext);
            });

            if (image == null)
                return new byte[0];

            var data = image.AsPNG();

            if (data == null)
                return new byte[0];

            return data.ToArray();
        }


        UIView ConvertToNative(Xamarin.Forms.VisualElement view)
        {
            var renderer = Platform.GetRenderer(view);

            Platform.SetRenderer(view, renderer);

            // A null renderer gives null here, which Render turns into an empty array.
            return renderer?.NativeView;
        }

    }
}
