// Stand-in for parts of the Windows Phone SDK that the app imports with a using line but takes nothing
// from; one type each lets the namespace exist.
namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}

namespace Microsoft.Phone.Controls.Primitives
{
    public class PanoramaPanel
    {
    }
}

namespace Microsoft.Phone.Info
{
    public static class DeviceStatus
    {
    }
}
