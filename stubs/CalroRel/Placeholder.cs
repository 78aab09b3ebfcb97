// Plain stand-in for the CalroRel utilities: a namespace named by src usings; nothing in it is used.
namespace CalroRel.Utilities
{
	static class Placeholder { }
}
