/*
 * Holds a static ready flag; Init turns it on, and repeated calls leave it set.
 */
namespace XamarinForms.VisualDebug.iOS
{
    public class VisualDebug
    {
        public static bool IsInitialised { get; private set; }

        public static void Init()
        {
            if (!IsInitialised)
            {
                IsInitialised = true;
            }
        }
    }
}
