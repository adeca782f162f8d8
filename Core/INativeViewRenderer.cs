/*
 * Declares one operation: render a Xamarin.Forms visual element to a byte array.
 */
namespace XamarinForms.VisualDebug.Core
{
    public interface INativeViewRenderer
    {
        byte[] Render(Xamarin.Forms.VisualElement view);
    }
}
