// Plain stand-in for the Modern first-person computer kit: a namespace named by src usings; nothing in it is used.
namespace Modern.FirstPersonComputer
{
	static class Placeholder { }
}
