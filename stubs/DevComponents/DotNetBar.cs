// Stand-in for the DevComponents DotNetBar control library (not available here): 012 imports its
// namespaces in `using` lines but uses none of its types, so only the namespaces are given.
namespace DevComponents.DotNetBar
{
}

namespace DevComponents.DotNetBar.Controls
{
}
