// Stand-in for MyBox: imported by the game, no member used.
namespace MyBox
{
	static class Placeholder { }
}
