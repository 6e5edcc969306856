// Stand-in for R2: imported by the game, no member used.
namespace R2
{
	static class Placeholder { }
}
