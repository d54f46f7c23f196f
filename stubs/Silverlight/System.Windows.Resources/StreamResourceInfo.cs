// Stand-in for Silverlight's System.Windows.Resources namespace (imported by the games, no member used).
using System;

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
    }
}
