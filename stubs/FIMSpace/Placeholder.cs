// Plain stand-in for the FIMSpace library: a namespace named by src usings; nothing in it is used.
namespace FIMSpace
{
	static class Placeholder { }
}
