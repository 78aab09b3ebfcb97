// Plain stand-in for the Rewired input library: namespaces named by src usings; nothing in them is used.
namespace Rewired.Utils
{
	static class Placeholder { }
}

namespace Rewired.UI.ControlMapper
{
	static class Placeholder { }
}
